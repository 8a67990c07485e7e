/*
 * Reads the rebuild and clean-up timestamps stored in an index's property store and decides
 * whether a clean-up after rebuild should run. It returns true when an earlier clean-up began but
 * has no later end, or when the last rebuild finished, no clean-up has begun since, and a delay in
 * seconds has passed.
 */
using System;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Sitecore.ContentSearch;

namespace Aldevel.CloudPlatformClient.CleanUpAfterRebuild
{
  public class CleanUpTimeValidator : ICleanUpTimeValidator
  {
    private readonly IIndexDatabasePropertiesFactory m_IndexDatabasePropertiesFactory;

    /// <summary>
    /// Public entry point that builds its own properties factory; the internal constructor lets
    /// another factory be passed in.
    /// </summary>
    public CleanUpTimeValidator() : this(new IndexDatabasePropertiesFactory())
    {
    }

    internal CleanUpTimeValidator(IIndexDatabasePropertiesFactory p_IndexDatabasePropertiesFactory)
    {
      Precondition.NotNull(p_IndexDatabasePropertiesFactory, () => p_IndexDatabasePropertiesFactory);

      m_IndexDatabasePropertiesFactory = p_IndexDatabasePropertiesFactory;
    }

    public DateTime GetCleanUpDateTime(ISearchIndex p_SearchIndex)
    {
      var iIndexDatabaseProperties = m_IndexDatabasePropertiesFactory.CreateIndexDatabaseProperties(p_SearchIndex.PropertyStore);
      return iIndexDatabaseProperties.GetDateValue("lastRebuildDate");
    }

    public bool ShouldCleanUp(ISearchIndex p_SearchIndex, int p_DelayBeforeCleanUp)
    {
      var iIndexDatabaseProperties = m_IndexDatabasePropertiesFactory.CreateIndexDatabaseProperties(p_SearchIndex.PropertyStore);
      var iLastIndexedDateTime = iIndexDatabaseProperties.GetDateValue("lastRebuildDate");
      var iLastIndexedEndDateTime = iIndexDatabaseProperties.GetDateValue("lastRebuildEndDate");
      var iLastCleanUpDateTime = iIndexDatabaseProperties.GetDateValue("lastRebuildCleanUpBeginDate");
      var iLastCleanUpEndDateTime = iIndexDatabaseProperties.GetDateValue("lastRebuildCleanUpEndDate");
     
      // A clean-up left unfinished is resumed before the rebuild conditions are even checked.
      var iShouldCleanUp = ShouldResumeCleanUp(iLastCleanUpDateTime, iLastCleanUpEndDateTime) ||
                           ShouldCleanUp(iLastIndexedDateTime, iLastIndexedEndDateTime, iLastCleanUpDateTime, p_DelayBeforeCleanUp);

      return iShouldCleanUp;
    }

    private bool ShouldResumeCleanUp(DateTime p_LastCleanUpDateTime, DateTime p_LastCleanUpEndDateTime)
    {
      // With a clean-up begin of 100 and end of 80, the end is earlier, so the clean-up is taken
      // as interrupted.
      return p_LastCleanUpEndDateTime < p_LastCleanUpDateTime;
    }

    private bool ShouldCleanUp(DateTime p_LastIndexedDateTime, DateTime p_LastIndexedEndDateTime, DateTime p_LastCleanUpDateTime, int p_DelayBeforeCleanUp)
    {
      // The sign is ignored, so a delay of -30 waits 30 seconds just like 30.
      var iDelayBeforeCleanUp = Math.Abs(p_DelayBeforeCleanUp);
      var iLastIndexingCompleted = p_LastIndexedDateTime < p_LastIndexedEndDateTime;
      // True when a clean-up began after the rebuild ended, meaning this rebuild has already had
      // its clean-up.
      var iLastCleanUpDurringLastIndexing = p_LastCleanUpDateTime > p_LastIndexedEndDateTime;
      // ToUniversalTime converts Local and Unspecified kinds as local time. For example, with a
      // rebuild end at 1000 s and a delay of 600, this turns true after 1600 s.
      var iDelayBeforeCleanUpHasElapsed = DateTime.UtcNow > p_LastIndexedEndDateTime.AddSeconds(iDelayBeforeCleanUp).ToUniversalTime();
  
      return !iLastCleanUpDurringLastIndexing && iLastIndexingCompleted && iDelayBeforeCleanUpHasElapsed;
    }
  }
}
