/*
 * Wizard page that reports how many unused fields the cleanup would remove and, when the user
 * moves forward, starts one Sitecore job per distinct index communication. The count adds up the
 * unusedFieldCount stored in each index's property store, and falls back to a live query when no
 * count is stored and no cleanup job is running. While a cleanup job is already running, the page
 * refuses to advance and shows a warning with the remaining count instead of starting new jobs.
 * The error and warning literals are hidden on every load, so each shows only for the request in
 * which it was set.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Jobs;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.ContentSearch;
using Sitecore.Jobs;
using Sitecore.Web.UI.HtmlControls;
using System;
using System.Reflection;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  public class CleanUpUnusedResourcesWizardFormPage : AldevelWizardFormPage
  {
    #region Fields & properties
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private const string NO_UNUSED_FIELD_DESCRIPTION_TEXT = "No unused field to clean up, but there might be other unused resources. Click Clean Up to proceed.";
    private const string UNUSED_FIELD_DESCRIPTION_TEXT = "The cleanup will remove about {0} unused fields and possible unused resources. Click Clean Up to proceed.";
    private const string JOB_CURRENTLY_RUNNING = "A cleanup job is currently running, deleting {0} remaining unused fields. Please wait for the job to finish.";

    private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;
    private readonly IIndexDatabasePropertiesFactory m_IndexDatabasePropertiesFactory;
    private readonly IJobManager m_JobManager;
    private readonly IJobUtilities m_JobUtilities;

    // ReSharper disable InconsistentNaming
    protected Literal CleanUpDescriptionLiteral;
    protected Literal CleanUpErrorMessageLiteral;
    protected Literal CleanUpWarningMessageLiteral;
    // ReSharper restore InconsistentNaming
    #endregion

    #region Constructors

    public CleanUpUnusedResourcesWizardFormPage() : this(new AldevelIndexFetcher(), new IndexDatabasePropertiesFactory(), new JobManagerWrapper(), new JobUtilities())
    {
    }

    internal CleanUpUnusedResourcesWizardFormPage(IAldevelIndexFetcher p_AldevelIndexFetcher, IIndexDatabasePropertiesFactory p_IndexDatabasePropertiesFactory, IJobManager p_JobManager, IJobUtilities p_JobUtilities)
    {
      Precondition.NotNull(() => p_AldevelIndexFetcher);
      Precondition.NotNull(() => p_IndexDatabasePropertiesFactory);
      Precondition.NotNull(() => p_JobManager);
      Precondition.NotNull(() => p_JobUtilities);

      m_AldevelIndexFetcher = p_AldevelIndexFetcher;
      m_IndexDatabasePropertiesFactory = p_IndexDatabasePropertiesFactory;
      m_JobManager = p_JobManager;
      m_JobUtilities = p_JobUtilities;
    }
    #endregion

    #region Overridden methods / events
    /// <inheritdoc />
    protected override void OnLoad(EventArgs p_Args)
    {
      base.OnLoad(p_Args);

      // Hidden on each load so a message shows only on the postback that set it.
      CleanUpErrorMessageLiteral.Visible = false;
      CleanUpWarningMessageLiteral.Visible = false;
    }

    /// <inheritdoc />
    public override bool ActivePageChangingToNextPage()
    {
      bool cleanUpUnusedResourcesResult = false;
      // Jobs are started only when none is running. Otherwise the page stays put, shows the
      // warning and replaces the description with the running-job text.
      if (!m_JobUtilities.IsCleanUpUnusedResourcesJobRunnning())
      {
        try
        {
          StartCleanUpJob();
          cleanUpUnusedResourcesResult = true;
        }
        catch (Exception e)
        {
          // Any failure while starting jobs is logged and shown, and the page does not advance.
          // Jobs already started for earlier indexes before the failure stay started.
          s_Logger.Error(e.Message, e);
          CleanUpErrorMessageLiteral.Visible = true;
        }
      }
      else
      {
        CleanUpWarningMessageLiteral.Visible = true;
        CleanUpDescriptionLiteral.Text = String.Format(JOB_CURRENTLY_RUNNING, GetTotalUnusedFields());
      }

      return cleanUpUnusedResourcesResult;
    }

    protected override void CreateChildControls()
    {
      // The description depends on the job state first and the count second. A running job shows
      // the remaining count; otherwise a count of 0 gets the no-field text, and a count of 12
      // reads "about 12 unused fields".
      int totalUnusedFields = GetTotalUnusedFields();

      if (!m_JobUtilities.IsCleanUpUnusedResourcesJobRunnning())
      {
        if (totalUnusedFields == 0)
        {
          CleanUpDescriptionLiteral.Text = NO_UNUSED_FIELD_DESCRIPTION_TEXT;
        }
        else
        {
          CleanUpDescriptionLiteral.Text = String.Format(UNUSED_FIELD_DESCRIPTION_TEXT, totalUnusedFields);
        }
      }
      else
      {
        CleanUpDescriptionLiteral.Text = String.Format(JOB_CURRENTLY_RUNNING, totalUnusedFields);
      }

      base.CreateChildControls();
    }
    #endregion

    private int GetTotalUnusedFields()
    {
      int totalUnusedFieldCount = 0;

      foreach (IProviderIndex providerIndex in m_AldevelIndexFetcher.GetDistinctIndexByCommunication())
      {
        // An index with no stored count reads as -1.
        int unusedFieldCount = m_IndexDatabasePropertiesFactory.CreateIndexDatabaseProperties(providerIndex.PropertyStore).GetIntValue("unusedFieldCount", -1);

        // Stored counts are added directly. A missing count is fetched live from the index
        // communication only when no cleanup job runs, so during a job such an index adds 0. For
        // example, a stored 5 plus a missing count with 3 live, and no job, gives 8.
        if (unusedFieldCount >= 0)
        {
          totalUnusedFieldCount += unusedFieldCount;
        }
        else if (!m_JobUtilities.IsCleanUpUnusedResourcesJobRunnning())
        {
          totalUnusedFieldCount += providerIndex.IndexCommunication.GetUnusedFieldsCount();
        }
      }

      return totalUnusedFieldCount;
    }

    private void StartCleanUpJob()
    {
      //Identify all indexes that have the same index communication.
      //If there is more than one index with the same index communication, they have to be in the same task.
      foreach (IProviderIndex providerIndex in m_AldevelIndexFetcher.GetDistinctIndexByCommunication())
      {
        JobOptions jobOptions = CreateJobOptions(providerIndex);
        m_JobManager.Start(jobOptions);
      }
    }

    private JobOptions CreateJobOptions(IProviderIndex p_ProviderIndex)
    {
      // The job is named "Clean up unused resources." in category "CleanUp". It calls the method
      // CleanUpUnusedResources on the index's communication object.
      return new JobOptions("Clean up unused resources.", "CleanUp", "Aldevel for Sitecore", p_ProviderIndex.IndexCommunication, "CleanUpUnusedResources");
    }
  }
}
