/*
 * After a source rebuild, finds indexed documents of that source whose lastRebuildDate is missing
 * or older than the rebuild, and deletes those not indexed in the current run. ExecuteCleanUp
 * loops in rounds. Each round asks QueryForDocumentToDelete for a page of candidates, queues one
 * delete task per document on the managed thread pool and waits for the pool to drain.
 * QueryForDocumentToDelete polls with count-only queries and a growing sleep until the remaining
 * count changes. The last seen count and the time it changed, kept in fields, drive both the
 * progress check and an inactivity timeout.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Aldevel.CloudPlatformClient.Exceptions;
using Aldevel.CloudPlatformClient.ThreadPool;
using Aldevel.CloudPlatformClientBase;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Log;
using Aldevel.Framework.SearchService;
using Aldevel.Framework.Utils;
using Aldevel.SearchServiceProvider.Rest;

namespace Aldevel.CloudPlatformClient.CleanUpAfterRebuild
{
  public class CleanUpIndexAfterRebuildPerformer : ICleanUpIndexAfterRebuildPerformer
  {
    private readonly ISearchQueryHelper m_SearchQueryHelper;
    private readonly IFieldNameTranslator m_FieldNameTranslator;
    private readonly IThreadHandlerFactory m_ThreadHandlerFactory;
    private readonly IThreadHandlerUtility m_ThreadHandlerUtility;
    private readonly IAldevelSettings m_AldevelSettings;

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Progress-tracking state, reset at the start of each ExecuteCleanUp call. A call is therefore
    /// not meant to run on the same instance at the same time as another call.
    /// </summary>
    private int m_LastTotalCount;
    private DateTime m_LastTotalCountDateTime;

    public CleanUpIndexAfterRebuildPerformer(ISearchQueryHelper p_SearchQueryHelper, IFieldNameTranslator p_FieldNameTranslator, IThreadHandlerFactory p_ThreadHandlerFactory, IThreadHandlerUtility p_ThreadHandlerUtility, IAldevelSettings p_AldevelSettings)
    {
      Precondition.NotNull(p_SearchQueryHelper, () => p_SearchQueryHelper);
      Precondition.NotNull(p_FieldNameTranslator, () => p_FieldNameTranslator);
      Precondition.NotNull(p_ThreadHandlerFactory, () => p_ThreadHandlerFactory);
      Precondition.NotNull(p_ThreadHandlerUtility, () => p_ThreadHandlerUtility);
      Precondition.NotNull(p_AldevelSettings, () => p_AldevelSettings);

      m_SearchQueryHelper = p_SearchQueryHelper;
      m_FieldNameTranslator = p_FieldNameTranslator;
      m_ThreadHandlerFactory = p_ThreadHandlerFactory;
      m_ThreadHandlerUtility = p_ThreadHandlerUtility;
      m_AldevelSettings = p_AldevelSettings;
    }

    public void ExecuteCleanUp(string p_SourceName, DateTime p_LastRebuildDate, string p_Username, ICloudPlatformClient p_CloudPlatformClient, IManagedThreadPool p_ManagedThreadPool, HashSet<string> p_IndexedDocuments)
    {
      Precondition.NotEmpty(p_SourceName, () => p_SourceName);
      Precondition.NotEmpty(p_Username, () => p_Username);
      Precondition.NotNull(p_CloudPlatformClient, () => p_CloudPlatformClient);
      Precondition.NotNull(p_ManagedThreadPool, () => p_ManagedThreadPool);
      Precondition.NotNull(p_IndexedDocuments, () => p_IndexedDocuments);

      InitializeLastTotalCount();

      var iQueryParams = GetLastRebuildDateQueryParam(p_SourceName, p_LastRebuildDate);

      var iHasCompleted = false;

      while (!iHasCompleted)
      {
        var iQueryResults = QueryForDocumentToDelete(iQueryParams, p_Username);
        // Rounds go on until a query reports zero matches left; if all matches are skipped below,
        // the next query should report the same count.
        iHasCompleted = iQueryResults.TotalCount == 0;

        s_Logger.Info(p_SourceName.FormatRebuildTaskMessage(string.Format("{0} remaining documents.", iQueryResults.TotalCount)));

        foreach (var iResult in iQueryResults.Results)
        {
          // Documents indexed during this run are kept; only the others are queued for deletion.
          if (p_IndexedDocuments.Contains(iResult.Uri))
          {
            continue;
          }

          var iThreadHandler = m_ThreadHandlerFactory.CreateDeleteDocumentByIdThreadHandler(
            p_CloudPlatformClient,
            p_SourceName,
            iResult.Uri,
            DateTimeUtilities.GetNextTick(),
            m_ThreadHandlerUtility.CreateManualResetEvent(),
            m_ThreadHandlerUtility.CreateThreadHandlerContext());

          p_ManagedThreadPool.Queue(iThreadHandler);
        }

        // Each round waits for its own deletes to finish, so the next count reflects them. A wait
        // that does not finish aborts the whole clean-up with an exception.
        var iHasAllThreadsCompleted =
          p_ManagedThreadPool.WaitForAllThreadsToFinish(m_AldevelSettings.IndexingThreadCompletionInterval,
            m_AldevelSettings.IndexingThreadCompletionTimeout);

        if (!iHasAllThreadsCompleted)
        {
          throw new CleanUpIndexAfterRebuildException(
            "All delete document actions have not completed in the allotted time. Aborting clean up after rebuild.");
        }
      }
    }

    /// <summary>
    /// The same QueryParams object is reused, and NumberOfResults is switched between 0 for a
    /// count-only probe and the page size for a real fetch. The loop leaves once the count is zero
    /// or differs from the last seen value.
    /// </summary>
    private QueryResults QueryForDocumentToDelete(QueryParams p_QueryParams, string p_Username)
    {
      QueryResults iQueryResults;
      var iHasCompleted = false;
      var iHasMadeProgress = false;
      var iCurrentInterval = m_AldevelSettings.IndexingDeletedDocumentsPollingInterval;
      do
      {
        p_QueryParams.NumberOfResults = 0;
        iQueryResults = ExecuteQuery(p_QueryParams, p_Username);
        iHasCompleted = HasCompleted(iQueryResults.TotalCount);

        if (!iHasCompleted)
        {
          // With the first count of 120 against the initial -1, this is true, so the first page is
          // always fetched at once.
          iHasMadeProgress = HasMadeProgress(iQueryResults.TotalCount);
          if (iHasMadeProgress)
          {
            p_QueryParams.NumberOfResults = (uint)m_AldevelSettings.IndexingCleanUpPageSize;
            iQueryResults = ExecuteQuery(p_QueryParams, p_Username);
            // Records the count from the paged query and restarts the inactivity clock from now.
            UpdateLastTotalCount(iQueryResults.TotalCount);
            iCurrentInterval = m_AldevelSettings.IndexingDeletedDocumentsPollingInterval;
          }
          else
          {
            // Before any progress has been recorded, the timestamp is DateTime.MaxValue, so the
            // elapsed time is negative and this cannot throw.
            CheckIfTimeoutExpired();
            Thread.Sleep(iCurrentInterval);
            iCurrentInterval = UpdateCurrentInterval(iCurrentInterval);
          }
        }
      } while (!iHasCompleted && !iHasMadeProgress);
      
      return iQueryResults;
    }

    /// <summary>
    /// Doubles the wait until it reaches the maximum. For example, a 1 s start with an 8 s maximum
    /// gives 1, 2, 4, 8, 8; with a 5 s maximum, 4 doubles to 8 and is cut to 5.
    /// </summary>
    private TimeSpan UpdateCurrentInterval(TimeSpan p_CurrentInterval)
    {
      var iNewInterval = p_CurrentInterval;
      if (p_CurrentInterval < m_AldevelSettings.IndexingDeletedDocumentsMaximumPollingInterval)
      {
        iNewInterval = p_CurrentInterval.Add(p_CurrentInterval);
      }

      if (iNewInterval > m_AldevelSettings.IndexingDeletedDocumentsMaximumPollingInterval)
      {
        iNewInterval = m_AldevelSettings.IndexingDeletedDocumentsMaximumPollingInterval;
      }

      return iNewInterval;
    }

    private QueryResults ExecuteQuery(QueryParams p_QueryParams, string p_Username)
    {
      try
      {
        return m_SearchQueryHelper.ExecuteQuery(p_QueryParams, p_Username);
      }
      catch (Exception iException)
      {
        // Any query failure is turned into the clean-up exception, with the original kept as the
        // inner exception.
        throw new CleanUpIndexAfterRebuildException("An error occurred while querying documents to delete.", iException);
      }
    }

    private QueryParams GetLastRebuildDateQueryParam(string p_SourceName, DateTime p_LastRebuildDateTime)
    {
      var iLastRebuildDateFieldName = m_FieldNameTranslator.TranslateToAldevelFormat("lastRebuildDate");
      // Matches documents of the given source that lack the rebuild-date field or carry an earlier
      // value, and returns only their uri, sorted on that field.
      var iQueryParams = new QueryParams
      {
        AdvancedExpression = string.Format("NOT @{0} OR @{0}<{1}", iLastRebuildDateFieldName, p_LastRebuildDateTime.ToIndexSearchFormat()),
        ConstantExpression = string.Format("@{0}==\"{1}\"", "source", p_SourceName),
        NumberOfResults = (uint)m_AldevelSettings.IndexingCleanUpPageSize,
        FieldsToInclude = new List<string>{"uri"},
        TimeZone = TimeZoneInfo.Utc,
        MaximumAge = 0,
        Origins = new List<string>{"polling", "deletedDocuments"},
        SortByCriteria = new List<AbstractSortBy>
        {
          new FieldSortBy(iLastRebuildDateFieldName, true)
        },
        UseVirtualQueryPipeline = true
      };

      return iQueryParams;
    }

    private bool HasCompleted(uint p_ActualTotalCount)
    {
      return p_ActualTotalCount == 0;
    }

    private bool HasMadeProgress(uint p_ActualTotalCount)
    {
      return p_ActualTotalCount != m_LastTotalCount;
    }

    private void CheckIfTimeoutExpired()
    {
      var iNow = DateTime.UtcNow;
      var iTimeElapsed = iNow - m_LastTotalCountDateTime;
      if (iTimeElapsed > m_AldevelSettings.IndexingDeletedDocumentsPollingTimeout)
      {
        throw new CleanUpIndexAfterRebuildException(string.Format("Inactivity timeout expired. No documents were deleted in the allotted time ({0}). Aborting the rebuild task.", m_AldevelSettings.IndexingDeletedDocumentsPollingTimeout));
      }
    }

    private void InitializeLastTotalCount()
    {
      // -1 differs from every unsigned count, so the first query counts as progress. MaxValue
      // keeps the timeout from firing until a count is recorded.
      m_LastTotalCount = -1;
      m_LastTotalCountDateTime = DateTime.MaxValue;
    }

    private void UpdateLastTotalCount(uint p_LastTotalCount)
    {
      m_LastTotalCount = (int)p_LastTotalCount;
      m_LastTotalCountDateTime = DateTime.UtcNow;
    }
  }
}
