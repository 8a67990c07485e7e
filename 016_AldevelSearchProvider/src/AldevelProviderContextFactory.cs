using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Abstractions.Factories;
using Sitecore.ContentSearch.Security;

namespace Aldevel.SearchProvider
{
	/// <summary>
	/// Implement the inteface IProviderContextFactory.
	/// </summary>
	public class AldevelProviderContextFactory : IProviderContextFactory

	{
		/// <summary>
		/// Create a DeleteContext
		/// </summary>
		/// <param name="p_SearchIndex">SearchIndex</param>
		/// <returns>IProviderDeleteContext</returns>
		public IProviderDeleteContext CreateDeleteContext( ISearchIndex p_SearchIndex )
		{
			// No delete context is produced, so every caller receives null and must check for it
			// before use.
			return null;
		}

		/// <summary>
		/// Create UpdateContext
		/// </summary>
		/// <param name="p_SearchIndex">SearchIndex</param>
		/// <returns>IProviderUpdateContext</returns>
		public IProviderUpdateContext CreateUpdateContext( ISearchIndex p_SearchIndex )
		{
			// The update context is likewise always null; nothing is written through this factory.
			return null;
		}

		/// <summary>
		/// Create SearchContext
		/// </summary>
		/// <param name="p_SearchIndex">SearchIndex</param>
		/// <param name="p_Options">SearchSecurityOptions</param>
		/// <returns></returns>
		public IProviderSearchContext CreateSearchContext( ISearchIndex p_SearchIndex , SearchSecurityOptions p_Options )
		{
			// The search context is always null regardless of the index or security options passed
			// in.
			return null;
		}
	}
}
