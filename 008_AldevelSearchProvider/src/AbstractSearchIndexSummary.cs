/*
 * Reports statistics for a search index from two sources: values stored in index database
 * properties (rebuild dates, rebuild duration, last-updated date and timestamp) and live counts
 * read through the index's communication service. Every property read or write goes through
 * IndexDatabaseProperties, which is null until the index is initialized and has a property store.
 * While it is null, getters fall back to DateTime.MinValue, 0 or long.MaxValue, and setters only
 * log a warning. Live results are cached in fields and refreshed through the task factory, so a
 * getter can return the result of an earlier refresh. Service calls go through
 * TryPerformCallToIndexCommunication, which turns a FaultException into a logged error and a
 * default value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.ServiceModel;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.Utils;
using Sitecore.ContentSearch.Maintenance;

namespace Aldevel.SearchProvider
{
  /// <summary>
  /// Abstract Search Index Summary.
  /// </summary>
  public abstract class AbstractSearchIndexSummary : IIndexStatisticsProvider
  {
    #region IIndexSummary implementation

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly IProviderIndexBase m_Index;
    private readonly ITaskFactory m_TaskFactory;
    private readonly IIndexDatabasePropertiesFactory m_IndexDatabasePropertiesFactory;
    /// <summary>
    /// Wrapped in Lazy so the properties object is built only on first use. IndexDatabaseProperties
    /// reads Value only after checking initialization and the property store, so the factory never
    /// receives a store taken from an uninitialized index.
    /// </summary>
    private readonly Lazy<IIndexDatabaseProperties> m_IndexDatabaseProperties;
    /// <summary>
    /// Cached live results. They are written by the refresh actions and returned by the getters,
    /// and they start as false or 0 until the first refresh finishes.
    /// </summary>
    private bool m_HasDeletions;
    private int m_NumberOfDocuments;
    private int m_NumberOfFields;
    private bool m_OutOfDateIndex;

    private IIndexDatabaseProperties IndexDatabaseProperties
    {
      get
      {
        // Returning null here, instead of touching Value, leaves the Lazy unevaluated. A later
        // call made after initialization can then still build the properties with the real
        // property store.
        if (!m_Index.IsInitialized || m_Index.PropertyStore == null)
        {
          return null;
        }
        return m_IndexDatabaseProperties.Value;
      }
    }

    /// <inheritdoc/>
    public string Directory
    {
      get
      {
        return string.Empty;
      }
    }

    /// <inheritdoc/>
    public bool HasDeletions
    {
      get
      {
        // The getter returns the cached flag and does not wait for this task, so the result
        // reflects an earlier refresh whenever the factory runs the action later. Any nonzero
        // count of documents to delete gives true. A fault yields the default 0, which gives
        // false.
        m_TaskFactory.StartTask(() =>
        {
          m_HasDeletions = TryPerformCallToIndexCommunication(
            () => m_Index.IndexCommunication.GetNumberOfDocumentsToDelete(m_Index.IndexNamesBuilder.BuildSourceName()), 0) != 0;
        });
        return m_HasDeletions;
      }
    }

    /// <inheritdoc/>
    public bool IsClean
    {
      get { return true; }
    }

    /// <summary>
    /// Starts as true, so the index reads as healthy until a check sets it otherwise. A faulted
    /// check also falls back to true.
    /// </summary>
    private bool m_IsHealthy = true;

    /// <inheritdoc/>
    public bool IsHealthy
    {
      get
      {
        // The provider name is built inside the task, so building it runs with the refresh and not
        // in the getter itself.
        m_TaskFactory.StartTask(() =>
        {
          string securityProviderName = m_Index.IndexNamesBuilder.BuildCloudSecurityProviderName();
          m_IsHealthy = TryPerformCallToIndexCommunication(
            () => m_Index.IndexCommunication.IsSecurityProviderHealthy(securityProviderName), true);
        });
        return m_IsHealthy;
      }
    }

    /// <inheritdoc/>
    public bool IsMissingSegment
    {
      get { return false; }
    }

    /// <inheritdoc/>
    public bool IsOptimized
    {
      get { return true; }
    }

    /// <inheritdoc/>
    public DateTime LastRebuildDate
    {
      get { return GetLastRebuildDate(); }
      set
      {
        // Without initialized properties the value is dropped and only a warning is logged.
        // Nothing is queued for later, so the same write must be repeated after initialization.
        if (IndexDatabaseProperties != null)
        {
          IndexDatabaseProperties.SetDateValue("lastRebuildDate", value, true);
        }
        else
        {
          s_Logger.Warn("Could not set the 'LastRebuildDate' property in the index database properties because the index is not initialized yet.");
        }
      }
    }

    /// <inheritdoc/>
    public DateTime LastRebuildEndDate
    {
      get { return GetLastRebuildEndDate(); }
      set
      {
        if (IndexDatabaseProperties != null)
        {
          IndexDatabaseProperties.SetDateValue("lastRebuildEndDate", value, true);
        }
        else
        {
          s_Logger.Warn("Could not set the 'LastRebuildCompletedDate' property in the index database properties because the index is not initialized yet.");
        }
      }
    }

    /// <inheritdoc/>
    public DateTime LastUpdated
    {
      get { return GetLastUpdatedKey(); }
      set
      {
        if (IndexDatabaseProperties != null)
        {
          IndexDatabaseProperties.SetDateValue(IndexProperties.LastUpdatedKey, value, true);
        }
        else
        {
          s_Logger.Warn("Could not set the 'LastUpdated' property in the index database properties because the index is not initialized yet.");
        }
      }
    }

    /// <inheritdoc/>
    public int LastRebuildDuration
    {
      get { return GetLastRebuildDuration(); }
      set
      {
        if (IndexDatabaseProperties != null)
        {
          IndexDatabaseProperties.SetIntValue(IndexProperties.RebuildTime, value);
        }
        else
        {
          s_Logger.Warn("Could not set the 'RebuildTime' database property because the index is not initialized yet.");
        }
      }
    }

    /// <inheritdoc/>
    public long? LastUpdatedTimestamp
    {
      get
      {
        // Stays 0 when the stored string is null or empty. When parsing fails, TryParse also sets
        // it to 0, so a malformed value such as "abc" is logged and then read as 0.
        long lastUpdatedTimestamp = 0;
        var indexDatabaseProperties = IndexDatabaseProperties;
        if (indexDatabaseProperties != null)
        {
          var timestampString = indexDatabaseProperties.GetStringValue(IndexProperties.LastUpdatedTimestamp);
          if (!string.IsNullOrEmpty(timestampString)
              && !long.TryParse(timestampString, NumberStyles.Integer, CultureInfo.InvariantCulture, out lastUpdatedTimestamp))
          {
            s_Logger.Warn(
              "The LastUpdatedTimestamp property from the index database properties has an incorrect format. A number was expected but got \"{0}\" instead.",
              timestampString);
          }
        }
        else
        {
          // This will cause CrawlerIndexingScheduler to access the index which will trigger it's initialization. 
          // (Index should not be initialized just by creating this IndexSummary instance.) At the time of writing, 
          // it is only needed to provide information to Sitecore Client's Control Panel. This could be changed if the 
          // index must be accessed more often.
          lastUpdatedTimestamp = long.MaxValue;
          s_Logger.Warn("Could not get the 'LastUpdatedTimestamp' property in the index database properties because the index is not initialized yet.");
        }

        return lastUpdatedTimestamp;
      }
      set
      {
        // A null timestamp is stored as an empty string, which the getter reads back as 0, not as
        // null.
        var valueAsString = value.HasValue ? value.Value.ToString(CultureInfo.InvariantCulture) : string.Empty;
        if (IndexDatabaseProperties != null)
        {
          IndexDatabaseProperties.SetStringValue(IndexProperties.LastUpdatedTimestamp, valueAsString, true);
        }
        else
        {
          s_Logger.Warn("Could not set the 'LastUpdatedTimestamp' property in the index database properties because the index is not initialized yet.");
        }
      }
    }

    /// <inheritdoc/>
    public int NumberOfBadSegments
    {
      get { return 0; }
    }

    /// <inheritdoc/>
    public long NumberOfDocuments
    {
      get
      {
        var getNumberOfDocumentsFromIndexTask = new Action(() =>
        {
          m_NumberOfDocuments = TryPerformCallToIndexCommunication(
            () => m_Index.IndexCommunication.GetNumberOfDocuments(m_Index.IndexNamesBuilder.BuildSourceName()), 0);
        });

        // A cached value of 0 means either no value yet, an empty index or a faulted call, so the
        // count is fetched synchronously before returning. Otherwise the cached value is returned
        // and refreshed through the task factory. For example, a first call fetches 120 and
        // returns it, and later calls return 120 while a refresh runs.
        if (m_NumberOfDocuments == 0)
        {
          getNumberOfDocumentsFromIndexTask.Invoke();
        }
        else
        {
          m_TaskFactory.StartTask(getNumberOfDocumentsFromIndexTask);
        }

        return m_NumberOfDocuments;
      }
    }

    /// <inheritdoc/>
    public int NumberOfFields
    {
      get
      {
        var getNumberOfFieldsFromIndexTask = new Action(() =>
        {
          m_NumberOfFields = TryPerformCallToIndexCommunication(
            () => m_Index.IndexCommunication.GetNumberOfFields(m_Index.IndexNamesBuilder.BuildSourceName()), 0);
        });

        // Follows the same rule as NumberOfDocuments: a synchronous fetch while the cache is 0,
        // otherwise a refresh through the task factory.
        if (m_NumberOfFields == 0)
        {
          getNumberOfFieldsFromIndexTask.Invoke();
        }
        else
        {
          m_TaskFactory.StartTask(getNumberOfFieldsFromIndexTask);
        }

        return m_NumberOfFields;
      }
    }

    /// <inheritdoc/>
    public long NumberOfTerms
    {
      get { return 0; }
    }

    /// <inheritdoc/>
    public bool OutOfDateIndex
    {
      get
      {
        // The source and the security provider names are both passed. A fault falls back to false,
        // so the index reads as up to date.
        m_TaskFactory.StartTask(() =>
        {
          m_OutOfDateIndex = TryPerformCallToIndexCommunication(
              () => m_Index.IndexCommunication.IsSourceOutdated(
                m_Index.IndexNamesBuilder.BuildSourceName(), m_Index.IndexNamesBuilder.BuildCloudSecurityProviderName()), false);
        });
        return m_OutOfDateIndex;
      }
    }

    /// <inheritdoc/>
    public IDictionary<string, string> UserData
    {
      // A new empty dictionary is returned on each call, so entries a caller adds are not kept.
      get { return new Dictionary<string, string>(); }
    }
    #endregion

    /// <summary>
    /// Constructor of the default Index Summary
    /// </summary>
    /// <param name="p_Index">The Index</param>
    public AbstractSearchIndexSummary(IProviderIndexBase p_Index) : this(p_Index, new TaskFactoryWrapper(), new IndexDatabasePropertiesFactory())
    {
    }

    /// <summary>
    /// Takes the task factory and the properties factory as parameters, while the public
    /// constructor supplies default instances of both.
    /// </summary>
    internal AbstractSearchIndexSummary(IProviderIndexBase p_Index, ITaskFactory p_TaskFactory,
      IIndexDatabasePropertiesFactory p_IndexDatabasePropertiesFactory)
    {
      s_Logger.TraceEntering("AbstractSearchIndexSummary");

      Precondition.NotNull(p_Index, () => p_Index);
      Precondition.NotNull(p_TaskFactory, () => p_TaskFactory);
      Precondition.NotNull(p_IndexDatabasePropertiesFactory, () => p_IndexDatabasePropertiesFactory);

      m_Index = p_Index;
      m_TaskFactory = p_TaskFactory;
      m_IndexDatabasePropertiesFactory = p_IndexDatabasePropertiesFactory;

      m_IndexDatabaseProperties = new Lazy<IIndexDatabaseProperties>(() => m_IndexDatabasePropertiesFactory.CreateIndexDatabaseProperties(m_Index.PropertyStore));

      s_Logger.TraceExiting("AbstractSearchIndexSummary");
    }

    #region IIndexSummaryProvider methods

    /// <summary>
    /// Gets the index statistics.
    /// </summary>
    /// <returns>The index statistics.</returns>
    public IndexStatistics GetIndexStatistics()
    {
      // Before initialization this returns an empty IndexStatistics and neither reads properties
      // nor calls the index service.
      if (!m_Index.IsInitialized)
      {
        return new IndexStatistics();
      }

      // NumberOfDocuments may block on a synchronous service call here when its cached value is
      // still 0.
      return new IndexStatistics
      {
        LastRebuildDate = GetLastRebuildDateOrNull(),
        LastRebuildEndDate = GetLastRebuildEndDateOrNull(),
        LastRebuildDuration = GetLastRebuildDurationOrNull(),
        NumberOfDocuments = NumberOfDocuments
      };
    }

    /// <summary>
    /// Gets the last rebuild date or null.
    /// </summary>
    /// <returns>The last rebuild date or null.</returns>
    private DateTime? GetLastRebuildDateOrNull()
    {
      // DateTime.MinValue marks an unset date because GetLastRebuildDate returns it when
      // properties are missing, unset or unreadable. The getter therefore runs twice: once for the
      // check and once for the value.
      return IsLastRebuildDateSet() ? LastRebuildDate : (DateTime?)null;
    }

    /// <summary>
    /// Determines whether the last rebuild date is set.
    /// </summary>
    /// <returns>True if it is, false otherwise.</returns>
    private bool IsLastRebuildDateSet()
    {
      return LastRebuildDate != DateTime.MinValue;
    }

    /// <summary>
    /// Gets the last rebuild end date or null.
    /// </summary>
    /// <returns>The last rebuild end date or null.</returns>
    private DateTime? GetLastRebuildEndDateOrNull()
    {
      return IsLastRebuildEndDateSet() ? LastRebuildEndDate : (DateTime?)null;
    }

    /// <summary>
    /// Gets the last rebuild duration or null.
    /// </summary>
    /// <returns>The last rebuild duration or null</returns>
    private TimeSpan? GetLastRebuildDurationOrNull()
    {
      // The duration depends on the end date being set, not on the duration itself. A rebuild with
      // no recorded end therefore reports null. The stored integer is read as milliseconds, so
      // 90000 becomes 1.5 minutes.
      return IsLastRebuildEndDateSet() ? TimeSpan.FromMilliseconds(LastRebuildDuration) : (TimeSpan?)null;
    }

    /// <summary>
    /// Determines whether the last rebuild end date is set.
    /// </summary>
    /// <returns>True if it is, false otherwise.</returns>
    private bool IsLastRebuildEndDateSet()
    {
      return LastRebuildEndDate != DateTime.MinValue;
    }

    /// <summary>
    /// Gets the last updated key.
    /// </summary>
    /// <returns>The last updated key</returns>
    private DateTime GetLastUpdatedKey()
    {
      var indexDatabaseProperties = IndexDatabaseProperties;
      // Missing properties and an unset or unreadable value both give DateTime.MinValue, and the
      // two cases are not told apart.
      DateTime lastUpdatedKey = indexDatabaseProperties == null ? DateTime.MinValue : indexDatabaseProperties.GetDateValue(IndexProperties.LastUpdatedKey);

      if (lastUpdatedKey == DateTime.MinValue)
      {
        s_Logger.Debug("An error occurred while trying to get the last updated date in the index summary. Either it is not set or in an invalid format. It will return the minimum value.");
      }

      return lastUpdatedKey;
    }

    /// <summary>
    /// Gets the last rebuild date.
    /// </summary>
    /// <returns>The last rebuild date.</returns>
    private DateTime GetLastRebuildDate()
    {
      var indexDatabaseProperties = IndexDatabaseProperties;
      DateTime lastRebuildDate = indexDatabaseProperties == null ? DateTime.MinValue : indexDatabaseProperties.GetDateValue("lastRebuildDate");
      if (lastRebuildDate == DateTime.MinValue)
      {
        s_Logger.Debug("An error occurred while trying to get the last rebuild date in the index summary. Either it is not set or in an invalid format. It will return the minimum value.");
      }
      return lastRebuildDate;
    }

    /// <summary>
    /// Gets the last rebuild end date.
    /// </summary>
    /// <returns>The last rebuild end date.</returns>
    private DateTime GetLastRebuildEndDate()
    {
      var indexDatabaseProperties = IndexDatabaseProperties;
      DateTime lastRebuildEndDate = indexDatabaseProperties == null ? DateTime.MinValue : indexDatabaseProperties.GetDateValue("lastRebuildEndDate");
      if (lastRebuildEndDate == DateTime.MinValue)
      {
        s_Logger.Debug("An error occurred while trying to get the last rebuild completed date in the index summary. Either it is not set or in an invalid format. It will return the minimum value.");
      }
      return lastRebuildEndDate;
    }

    /// <summary>
    /// Gets the last rebuild time.
    /// </summary>
    /// <returns>The last rebuild time.</returns>
    private int GetLastRebuildDuration()
    {
      var indexDatabaseProperties = IndexDatabaseProperties;
      // Zero is the fallback both when properties are missing and when the value is not stored, so
      // a real duration of 0 ms cannot be told apart from an unset one.
      int lastRebuildDuration = indexDatabaseProperties == null ? 0 : indexDatabaseProperties.GetIntValue(IndexProperties.RebuildTime, 0);
      if (lastRebuildDuration == 0)
      {
        s_Logger.Debug("An error occurred while trying to get the last rebuild time in the index summary. Either it is not set or in an invalid format. It will return 0.");
      }
      return lastRebuildDuration;
    }
    #endregion

    /// <summary>
    /// Only FaultException is caught and replaced by p_DefaultValue. Other exception types
    /// propagate to the getter, or to the task running the refresh action.
    /// </summary>
    private T TryPerformCallToIndexCommunication<T>(Func<T> p_CallToIndexCommunication, T p_DefaultValue)
    {
      try
      {
        return p_CallToIndexCommunication();
      }
      catch (FaultException exception)
      {
        s_Logger.Error("An error occurred while performing a call to the index in the index summary.", exception);
        return p_DefaultValue;
      }
    }
  }
}
