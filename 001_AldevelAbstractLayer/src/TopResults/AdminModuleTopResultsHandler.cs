/*
 * Mirrors a set of Sitecore top result items into CES through the admin service client. It reads
 * every CES top result once, splits each Sitecore item into one entry per distinct document source
 * hash, and looks for the CES entry tagged with the matching key: source hash, item id, database
 * and language. A found entry is rewritten when forced or when the comparer reports a difference;
 * otherwise a new entry is added. The ids of all entries found or added are gathered, and only
 * after every item is handled are the entries removed whose key names an updated source hash but
 * whose id was not gathered.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.AdminService;
using Aldevel.AdminService.AdminService;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Log;
using Aldevel.Framework.TopResults;

namespace Aldevel.AbstractLayer.TopResults
{
  /// <summary>
  /// Class responsible for synchronizing CES top results regarding specified top results 
  /// and Aldevel index configuration.
  /// </summary>
  public class AdminModuleTopResultsHandler : IAdminModuleTopResultsHandler
  {
    private readonly IAdminServiceClient m_AdminServiceClient;
    private readonly ITopResultComparer m_TopResultComparer;
    /// <summary>
    /// Must parse back exactly the query text it generates. If it cannot, FindCesTopResult never
    /// finds an entry written earlier, so each run adds another one.
    /// </summary>
    private readonly ITopResultSitecoreKeyHandler m_KeyHandler;

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Initializes a new instance of the <see cref="AdminModuleTopResultsHandler" /> class.
    /// </summary>
    /// <param name="p_AdminServiceClient">The admin service client.</param>
    /// <param name="p_TopResultComparer">The top result comparer.</param>
    /// <param name="p_TopResultSitecoreKeyHandler">A helper class for generating and parsing Sitecore keys.</param>
    public AdminModuleTopResultsHandler(IAdminServiceClient p_AdminServiceClient, ITopResultComparer p_TopResultComparer, ITopResultSitecoreKeyHandler p_TopResultSitecoreKeyHandler)
    {
      Precondition.NotNull(() => p_AdminServiceClient);
      Precondition.NotNull(() => p_TopResultComparer);
      Precondition.NotNull(() => p_TopResultSitecoreKeyHandler);
      m_AdminServiceClient = p_AdminServiceClient;
      m_TopResultComparer = p_TopResultComparer;
      m_KeyHandler = p_TopResultSitecoreKeyHandler;
    }

    /// <summary>
    /// Synchronizes CES top results with specified top results.
    /// </summary>
    /// <param name="p_TopResults">The top results.</param>
    /// <param name="p_UpdatedSourceHashes">The source hashes where any changes to Sitecore top results have been made.</param>
    /// <param name="p_ForceToSynchronize"><c>true</c> to force top results to be matched; <c>false</c> to compare before updating.</param>
    public void UpdateTopResults(IEnumerable<TopResultItem> p_TopResults, IEnumerable<string> p_UpdatedSourceHashes, bool p_ForceToSynchronize)
    {
      Precondition.NotNull(() => p_TopResults);
      Precondition.NotNull(() => p_UpdatedSourceHashes);
      // This single snapshot serves both the lookup and the removal pass. Entries added during
      // this run are not in it, so this run cannot remove them.
      IEnumerable<TopResultEntry> cesTopResults = m_AdminServiceClient.GetTopResults();
      SynchronizeTopResults(p_TopResults, cesTopResults, p_UpdatedSourceHashes, p_ForceToSynchronize);
    }

    private void SynchronizeTopResults(IEnumerable<TopResultItem> p_SitecoreTopResults, IEnumerable<TopResultEntry> p_CesTopResults, IEnumerable<string> p_UpdatedSourceHashes, bool p_ForceToSynchronize)
    {
      // Ids of entries kept this run. UpdateTopResult returns the id even when it skips the
      // service call, so an unchanged entry is still protected from removal.
      HashSet<int> modifiedCesTopResultIds = new HashSet<int>();
      // For each Sitecore top result, we update all related CES top results
      foreach (PerSourceTopResultItem topResultItem in GetPerSourceTopResultItems(p_SitecoreTopResults))
      {
        // An item whose documents come from two sources passes through here twice. Each pass finds
        // or creates its own CES entry, keyed by its own source hash.
        int cesTopResultId = SynchronizeTopResult(topResultItem, p_CesTopResults, p_ForceToSynchronize);
        modifiedCesTopResultIds.Add(cesTopResultId);
      }
      // Only when the synchronization is finished, we can safely remove unused top results
      RemoveUnusedTopResults(p_CesTopResults, p_UpdatedSourceHashes, modifiedCesTopResultIds);
    }

    private int SynchronizeTopResult(PerSourceTopResultItem p_PerSourceTopResultItem, IEnumerable<TopResultEntry> p_CesTopResults, bool p_ForceToSynchronize)
    {
      // ItemId.ToString() and Language.Name must stay identical to the key parts written in
      // FillCesTopResultFromSitecoreTopResult. Otherwise the entry just written is never found
      // again.
      TopResultEntry cesTopResult = FindCesTopResult(p_CesTopResults, p_PerSourceTopResultItem.SourceHash, p_PerSourceTopResultItem.TopResultItem.ItemId.ToString(), p_PerSourceTopResultItem.TopResultItem.DatabaseName, p_PerSourceTopResultItem.TopResultItem.Language.Name);
      return cesTopResult != null ? UpdateTopResult(p_PerSourceTopResultItem, cesTopResult, p_ForceToSynchronize) : AddTopResult(p_PerSourceTopResultItem);
    }

    private int AddTopResult(PerSourceTopResultItem p_PerSourceTopResultItem)
    {
      TopResultEntry cesTopResult = new TopResultEntry();
      FillCesTopResultFromSitecoreTopResult(cesTopResult, p_PerSourceTopResultItem);
      return m_AdminServiceClient.AddTopResult(cesTopResult);
    }

    private int UpdateTopResult(PerSourceTopResultItem p_PerSourceTopResultItem, TopResultEntry p_CesTopResult, bool p_ForceToSynchronize)
    {
      // When the call is not forced and the comparer reports the two as equal, nothing is sent to
      // the service.
      if (p_ForceToSynchronize || !m_TopResultComparer.AreEqual(p_PerSourceTopResultItem.TopResultItem, p_CesTopResult))
      {
        FillCesTopResultFromSitecoreTopResult(p_CesTopResult, p_PerSourceTopResultItem);
        m_AdminServiceClient.UpdateTopResult(p_CesTopResult);
      }
      return p_CesTopResult.Id;
    }

    private void RemoveUnusedTopResults(IEnumerable<TopResultEntry> p_CesTopResults, IEnumerable<string> p_UpdatedSourceHashes, IEnumerable<int> p_ModifiedCesTopResultIds)
    {
      foreach (TopResultEntry cesTopResult in p_CesTopResults)
      {
        TopResultSitecoreKey key = null;
        // Any stops at the first query that parses, so key holds that query's parse. When no query
        // parses, key stays null, and the inner block guards that case.
        bool keyFoundInCesTopResult = cesTopResult.Queries.Any(query => m_KeyHandler.TryParseSitecoreKey(query.Query, out key));
        if (keyFoundInCesTopResult)
        {
          bool sourceHashInList = p_UpdatedSourceHashes.Any(sourceHash => sourceHash == key.SourceHash);
          bool isModifiedCesTopResult = p_ModifiedCesTopResultIds.Contains(cesTopResult.Id);
          // For example, with updated hashes {A} and CES entries keyed to source A with ids 5 and
          // 7: if only 5 was kept this run, 7 is removed. Entries keyed to any other source hash,
          // or with no key at all, are never removed here.
          if (sourceHashInList && !isModifiedCesTopResult)
          {
            try
            {
              m_AdminServiceClient.RemoveTopResult(cesTopResult.Id);
            }
            catch (System.ServiceModel.FaultException exception)
            {
              // Only FaultException is caught; after logging, the loop goes on to the next entry.
              // Other exceptions propagate out of UpdateTopResults.
              s_Logger.Warn("An error occurred while trying to remove a top result. This may be due to many Sitecore instances trying to remove the same top result at the same time.", exception);
            }
          }
        }
      }
    }

    private void FillCesTopResultFromSitecoreTopResult(TopResultEntry p_CesTopResult, PerSourceTopResultItem p_SitecoreTopResult)
    {
      // Copy non list items from Sitecore Top Result to CES Top Result
      p_CesTopResult.BypassCollection = false;
      // Every entry written here ends up enabled with BypassCollection false, whatever CES held
      // before.
      p_CesTopResult.Enabled = true;
      // Copy queries from Sitecore Top Result to CES Top Result
      if (p_CesTopResult.Queries == null)
      {
        p_CesTopResult.Queries = new List<TopResultQuery>();
      }
      else
      {
        // Clearing the list rather than appending drops queries that Sitecore no longer has.
        p_CesTopResult.Queries.Clear();
      }
      // The key query is always written first, ahead of the item's own queries. It is how later
      // runs recognize this entry.
      p_CesTopResult.Queries.Add(new TopResultQuery { Query = m_KeyHandler.GetSitecoreKey(p_SitecoreTopResult.SourceHash, p_SitecoreTopResult.TopResultItem.ItemId.ToString(), p_SitecoreTopResult.TopResultItem.DatabaseName, p_SitecoreTopResult.TopResultItem.Language.Name) });
      foreach (string query in p_SitecoreTopResult.TopResultItem.Queries)
      {
        p_CesTopResult.Queries.Add(new TopResultQuery { Query = query });
      }
      // Copy documents from Sitecore Top Result to CES Top Result
      if (p_CesTopResult.Documents == null)
      {
        p_CesTopResult.Documents = new List<TopResultDocument>();
      }
      else
      {
        p_CesTopResult.Documents.Clear();
      }
      // Ranks start at 1 and follow the order of DocumentItems: the first document gets rank 1,
      // the second rank 2.
      int documentIndex = 1;
      foreach (TopResultDocumentItem documentItem in p_SitecoreTopResult.TopResultItem.DocumentItems)
      {
        // Every document of the item is copied, not only those from this entry's source hash.
        p_CesTopResult.Documents.Add(new TopResultDocument { CollectionName = documentItem.CollectionName, SourceName = documentItem.SourceName, Rank = documentIndex++, Uri = documentItem.Uri });
      }
    }

    private TopResultEntry FindCesTopResult(IEnumerable<TopResultEntry> p_CesTopResults, string p_SourceHash, string p_ItemId, string p_DatabaseName, string p_Language)
    {
      TopResultEntry cesTopResult = null;
      foreach (TopResultEntry currentTopResult in p_CesTopResults)
      {
        TopResultSitecoreKey key = null;
        bool keyFoundInCesTopResult = currentTopResult.Queries.Any(query => m_KeyHandler.TryParseSitecoreKey(query.Query, out key));
        // The first CES entry with a matching key wins. If several entries carry the same key, the
        // others are never gathered as kept, so they are removed when their source hash is in the
        // updated list.
        if (keyFoundInCesTopResult && MatchesSitecoreKey(p_SourceHash, p_ItemId, p_DatabaseName, p_Language, key))
        {
          cesTopResult = currentTopResult;
          break;
        }
      }
      return cesTopResult;
    }

    private bool MatchesSitecoreKey(string p_SourceHash, string p_ItemId, string p_DatabaseName, string p_Language, TopResultSitecoreKey p_Key)
    {
      // String == compares ordinally, so a key differing only in case does not match.
      return p_SourceHash == p_Key.SourceHash
        && p_ItemId == p_Key.ItemId
        && p_DatabaseName == p_Key.DatabaseName
        && p_Language == p_Key.Language;
    }

    private IEnumerable<PerSourceTopResultItem> GetPerSourceTopResultItems(IEnumerable<TopResultItem> p_TopResultItems)
    {
      foreach (TopResultItem topResultItem in p_TopResultItems)
      {
        // An item with no documents yields no entries, so it is never written. Any existing CES
        // entry for it is then removed if its source hash is in the updated list.
        IEnumerable<string> sourceHashes = topResultItem.DocumentItems.Select(documentItem => documentItem.SourceHashCode).Distinct();
        foreach (string sourceHash in sourceHashes)
        {
          // The iterator is lazy, so this runs step by step inside SynchronizeTopResults' loop.
          yield return new PerSourceTopResultItem { SourceHash = sourceHash, TopResultItem = topResultItem };
        }
      }
    }

    /// <summary>
    /// Class used to associate a source hash with a top result item.
    /// </summary>
    private class PerSourceTopResultItem
    {
      /// <summary>
      /// One of the distinct source hashes of TopResultItem's documents. Several instances can
      /// share the same TopResultItem.
      /// </summary>
      public string SourceHash { get; set; }

      public TopResultItem TopResultItem { get; set; }
    }
  }
}
