using System;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.ContentSearch;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Pipelines.GetContextIndex;

namespace Aldevel.SearchProvider.Utils
{
  /// <summary>
  /// Contains methods and properties used to manipulate and update the Sitecore Aldevel index.
  /// </summary>
  public class FetchAldevelIndexUtilities : IFetchAldevelIndexUtilities
  {
    private readonly ISitecoreContext m_SitecoreContext;

    /// <summary>
    /// Initializes a new instance of the FetchAldevelIndexUtilities class.
    /// </summary>
    public FetchAldevelIndexUtilities() : this(new SitecoreContextWrapper())
    {
    }

    /// <summary>
    /// Initializes a new instance of the FetchAldevelIndexUtilities class.
    /// </summary>
    /// <param name="p_SitecoreContext"> Sitecore context </param>
    public FetchAldevelIndexUtilities(ISitecoreContext p_SitecoreContext)
    {
      Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);

      m_SitecoreContext = p_SitecoreContext;
    }

    /// <summary>
    /// Returns the index name that matches the given indexable using the
    /// index name resolution feature built into the Aldevel Search Provider.
    /// </summary>
    /// <param name="p_Indexable">The indexable to resolve the index name for.</param>
    /// <param name="p_Args">A GetContextIndexArgs instance that will be passed to the index name resolution
    /// algorithm. It may contain overrides to the default index name resolution parameters embedded directly
    /// into the Aldevel Search Provider.</param>
    /// <param name="p_GetContextIndexNameDelegate"> Delegate to be executed in order to get the context index name.
    /// This parameter allows the possibility to override the default implementation of the GetContextIndexName
    /// method defined in IFetchAldevelIndexUtilities in order to provide custom-made implementation.</param>
    /// <returns>The index name that matches the given indexable</returns>
    public string GetIndexName(IIndexable p_Indexable, GetContextIndexArgs p_Args, Func<IIndexable, GetContextIndexArgs, string> p_GetContextIndexNameDelegate)
    {
      Precondition.NotNull(p_Args, () => p_Args);
      Precondition.NotNull(p_GetContextIndexNameDelegate, () => p_GetContextIndexNameDelegate);

      // Fallback used when there is neither an indexable nor a current database, in which case the
      // delegate is never called.
      string indexName = "sitecore_master_index";

      if (p_Indexable != null)
      {
        indexName = p_GetContextIndexNameDelegate(p_Indexable, p_Args);
      }
      else
      {
        // With no indexable given, the current database's root item stands in for it so the
        // delegate still gets something to resolve against.
        IDatabaseWrapper db = m_SitecoreContext.GetCurrentDatabase();
        if (db != null)
        {
          IIndexable indexable = db.GetRootItem().ToIndexable();
          indexName = p_GetContextIndexNameDelegate(indexable, p_Args);
        }
      }

      return indexName;
    }

    /// <summary>
    /// Determines whether the specified ISearchIndex is Aldevel search index.
    /// </summary>
    /// <param name="p_Index"> The index. </param>
    /// <returns>True if index is Aldevel Search Index. </returns>
    public bool IsAldevelSearchIndex(ISearchIndex p_Index)
    {
      Precondition.NotNull(p_Index, () => p_Index);

      // Only the type is checked; any IProviderIndex counts, whatever its configuration.
      return p_Index is IProviderIndex;
    }
  }
}
