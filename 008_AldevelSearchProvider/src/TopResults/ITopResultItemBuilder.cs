/*
 * Builds a TopResultItem from a Sitecore top-result item.
 */
namespace Aldevel.SearchProvider.TopResults
{
	using Aldevel.Framework.Items;
	using Aldevel.Framework.TopResults;

	public interface ITopResultItemBuilder
	{
		TopResultItem BuildTopResultItem(IItem p_SitecoreTopResult);
	}
}
