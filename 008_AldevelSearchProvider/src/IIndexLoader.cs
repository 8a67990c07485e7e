/*
 * Contract for loading search indexes, marked Obsolete with a warning only. LoadIndex takes an
 * index, a default configuration path and a configuration type.
 */
namespace Aldevel.SearchProvider
{
	using System;
	using Sitecore.ContentSearch;

	[Obsolete("This interface should not be used anymore as search indexes are loaded automatically by Sitecore.", false)]
	public interface IIndexLoader
	{
		void LoadAldevelIndexes();
		void LoadExternalIndexes();
		void LoadIndex<T>(ISearchIndex p_Index, string p_DefaultIndexConfigurationPath) where T : ProviderIndexConfiguration;
	}
}
