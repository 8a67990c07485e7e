/*
 * Creates a provider search context from a search index, its provider index base and its security
 * options.
 */
namespace Aldevel.SearchProvider
{
	using Sitecore.ContentSearch;
	using Sitecore.ContentSearch.Security;

	public interface ISearchContextFactory
	{
		IProviderSearchContext Create(ISearchIndex p_Index, IProviderIndexBase p_IndexBase, SearchSecurityOptions p_Options);
	}
}
