using System;
using System.Linq;
using System.Reflection;

using Aldevel.Framework.CNL;
using Aldevel.Framework.ContentSearch;
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.Applications.Admin
{
  /// <summary>
  /// Performs operations for the indexes in Sitecore. Uses Aldevel and Sitecore's API.
  /// A separate class from its related Page is required for testing since some of the classes are
  /// singletons, external or sealed. 
  /// </summary>
  public class IndexingUtilities {
    private const string PATH_NOT_SPECIFIED = "The path must not be empty.";
    private const string ITEM_NOT_FOUND = "The specified item was not found.";
    private const string INDEXING_SUCCESS_MESSAGE = "The index was refreshed. The log file list has been updated.";
    private const string REFRESHING_ERROR_MESSAGE = "An error occurred while refreshing the index.";

    private static readonly Framework.Log.ILogger s_Logger = Framework.Log.AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    private readonly Aldevel.Framework.Databases.ISitecoreFactory m_SitecoreFactory;
    private readonly Aldevel.Framework.ContentSearch.IContentSearchManager m_ContentSearchManager;

    /// <summary>
    /// Constructor
    /// </summary>
    public IndexingUtilities(Aldevel.Framework.Databases.ISitecoreFactory p_SitecoreFactory, Aldevel.Framework.ContentSearch.IContentSearchManager p_ContentSearchManager)
    {
      Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);
      Precondition.NotNull(p_ContentSearchManager, () => p_ContentSearchManager);

      m_SitecoreFactory = p_SitecoreFactory;
      m_ContentSearchManager = p_ContentSearchManager;
    }

    /// <summary>
    /// Gets the database associated to the search index.
    /// </summary>
    /// <param name="p_SearchIndex">The search index.</param>
    /// <returns>Null if the database was not found.</returns>
    public Aldevel.Framework.Databases.IDatabaseWrapper GetAssociatedDatabase(Sitecore.ContentSearch.ISearchIndex p_SearchIndex)
    {
      Precondition.NotNull(p_SearchIndex, () => p_SearchIndex);

      // Requires the index to implement IProviderIndex. Any other type gives null here, and
      // reading Database then throws.
      var databaseName = (p_SearchIndex as IProviderIndex).Database;
      return m_SitecoreFactory.GetDatabase(databaseName);
    }
    
    /// <summary>
    /// Performs a refresh on the index based on the name. The refresh uses a selected start item in order to limit the refresh scope.
    /// </summary>
    /// <param name="p_SearchIndexName">The name of the search index.</param>
    /// <param name="p_StartItemPath">The start item path to start the indexing from.</param>
    /// <param name="p_Message">The message that is raised during the operation.</param>
    public bool TryRefresh(string p_SearchIndexName, string p_StartItemPath, out string p_Message)
    {
      s_Logger.TraceEntering("TryRefresh");
      // A null index name throws. A null or empty start path returns false with a message and does
      // not throw.
      Precondition.NotNull(p_SearchIndexName, () => p_SearchIndexName);
      bool hasBeenRefreshed = false;

      if (string.IsNullOrEmpty(p_StartItemPath))
      {
        p_Message = PATH_NOT_SPECIFIED;
      }
      else
      {
        try
        {
          // Index names match case-insensitively and the first match wins. If nothing matches,
          // searchIndex is null, the precondition in GetAssociatedDatabase throws, and the catch
          // below reports it.
          var searchIndex = m_ContentSearchManager.Indexes.FirstOrDefault(index => index.Name.EqualsIgnoreCase(p_SearchIndexName));
          // A missing database makes GetItem throw here, which is reported as a refresh error.
          var startItem = GetAssociatedDatabase(searchIndex).GetItem(p_StartItemPath);
          if (startItem != null)
          {
            // Limits the refresh to the start item's scope instead of rebuilding the whole index.
            searchIndex.Refresh(startItem.ToIndexable());
            hasBeenRefreshed = true;
            p_Message = INDEXING_SUCCESS_MESSAGE;
          }
          else
          {
            p_Message = ITEM_NOT_FOUND;
          }
        }
        catch (Exception e)
        {
          // All failures reduce to one generic message for the page; the exception details go only
          // to the debug log.
          s_Logger.Debug("An error occurred while refreshing the index. {0}", e);
          p_Message = REFRESHING_ERROR_MESSAGE;
        }
      }

      s_Logger.TraceExiting("TryRefresh");
      // True only when Refresh returned without throwing.
      return hasBeenRefreshed;
    }
  }
}
