/*
 * Renders an admin diagnostics page for a Sitecore search provider. It reports component states,
 * version compatibility, cloud organization and field usage, security providers, config files,
 * item publishing, indexes and log files. The constructor builds every helper inside one try block
 * and records in a flag whether that worked; the refresh handler does nothing unless the flag is
 * set. A first GET only resets the controls, binds the component-state list and registers a
 * startup script that at once posts back as the Refresh button, so that second request fills most
 * sections. Each section refresh catches its own failures and calls RenderErrorMessage, which
 * hides that section and shows its error label, leaving the other sections in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClientBase.Communication;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.ContentSearch;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Applications.Admin.Controls;
using Aldevel.SearchProvider.Applications.Admin.DiagnosticPackage;
using Aldevel.SearchProvider.Applications.Admin.SecurityDetails;
using Aldevel.SearchProvider.Applications.Utils;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Licensing;
using Aldevel.SearchProvider.Licensing.Cloud;
using Sitecore.IO;
using Sitecore.ContentSearch;
using Precondition = Aldevel.Framework.CNL.Precondition;

namespace Aldevel.SearchProvider.Applications.Admin
{
  /// <summary>
  /// Web Forms creates a new page instance for each request, so the helpers built in the
  /// constructor are rebuilt on every postback and carry no state between requests.
  /// </summary>
  public class AldevelDiagnosticPage : AldevelAdminPage
  {
    /// <summary>
    /// Default item path written into the item path text box by InitializeControls, so the indexing
    /// test starts with an item filled in.
    /// </summary>
    private const string DEFAULT_TEST_INDEXING_PATH = "/sitecore/Content/Home";

    /// <summary>
    /// Shown in place of the indexing test when listing index names fails; unlike the messages
    /// below it has no placeholder for the exception text.
    /// </summary>
    private const string INDEXING_TEST_ERROR_MESSAGE = "This section is disabled because one or several components are in an erroneous state. Resolve the above errors and hit the Refresh button to re-enable this section.";

    /// <summary>
    /// The {0} placeholder in this and the next two messages receives the Message of the caught
    /// exception.
    /// </summary>
    private const string INDEX_LIST_ERROR_MESSAGE = "An error occured while trying to get the indexes ({0}). Try to resolve the above errors and hit the Refresh button.";
    private const string LOG_VIEWER_ERROR_MESSAGE = "This section is disabled because a file access issue occurred ({0}). Resolve this error and hit the Refresh button to re-enable this section.";
    private const string UNEXPECTED_ERROR_MESSAGE = "This section is disabled because an unexpected error occurred ({0}). Resolve this error and hit the Refresh button to re-enable this section.";
    /// <summary>
    /// Status texts chosen by RefreshPublishedItemsSection from the single bool that
    /// AreAllAldevelItemsPublished returns.
    /// </summary>
    private const string ALDEVEL_ITEMS_PUBLISHED = "all Aldevel for Sitecore items are published.";
    private const string ALDEVEL_ITEMS_NOT_PUBLISHED = "some Aldevel for Sitecore items are not published.";

    /// <summary>
    /// Opened in a new browser window by the client script that OnPreRender attaches to the
    /// download button, so the package comes from a separate page rather than a postback here.
    /// </summary>
    private const string DIAGNOSTIC_PACKAGE_PAGE_URI = "/sitecore%20modules/Web/Aldevel//AldevelDiagnosticPackage.aspx";

    /// <summary>
    /// Captions swapped on the published-items button to show whether the details repeater is
    /// collapsed or expanded.
    /// </summary>
    public const string SHOW_DETAILS_CAPTION = "Show Details";
    public const string HIDE_DETAILS_CAPTION = "Hide Details";

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Assigned in the internal constructor's try block; if a step there throws, the fields
    /// assigned after it stay null.
    /// </summary>
    private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;
    private readonly LogViewer m_LogViewer;

    private readonly IndexingUtilities m_IndexingUtilities;
    private readonly ICurrentSiteDatabasesWrapper m_CurrentSiteDatabasesWrapper;

    private readonly ISitecoreFactory m_SitecoreFactory;
    private readonly StateVerifierWrapper m_StateVerifierWrapper;
    private readonly CloudPlatformConfiguration m_CloudPlatformConfiguration;
    private readonly ICloudPlatformClientFactory m_CloudPlatformClientFactory;

    private readonly ILicenseManager m_LicenseManager;
    private readonly IFieldsHandlerUtilityFactory m_FieldsHandlerUtilityFactory;

    /// <summary>
    /// Both retrievers are built over the one cloud client instance created in the constructor.
    /// </summary>
    private readonly ICloudOrganizationInformationRetriever m_CloudOrganizationInformationRetriever;
    private readonly IFieldUsageRetriever m_FieldUsageRetriever;

    /// <summary>
    /// True only when the constructor's try block ran to the end; HandleRefreshButtonClick checks
    /// it before touching any helper.
    /// </summary>
    private readonly bool m_CanLoadDiagnosticPage;

    /// <summary>
    /// Wires concrete implementations plus the shared license manager from LicenseManagerSingleton,
    /// then delegates to the internal constructor.
    /// </summary>
    public AldevelDiagnosticPage()
      : this(
        new AldevelIndexFetcher(),
        new SitecoreFactoryWrapper(),
        new SitecoreContextWrapper(),
        new CloudPlatformClientFactory(),
        LicenseManagerSingleton.LicenseManager,
        new FieldsHandlerUtilityFactory())
    {
    }

    /// <summary>
    /// Lets callers substitute the index fetcher, Sitecore factory, context and cloud client
    /// factory while keeping the singleton license manager and a new fields handler factory.
    /// </summary>
    public AldevelDiagnosticPage(
      IAldevelIndexFetcher p_AldevelIndexFetcher,
      ISitecoreFactory p_SitecoreFactory,
      ISitecoreContext p_SitecoreContext,
      ICloudPlatformClientFactory p_CloudPlatformClientFactory)
      : this(
        p_AldevelIndexFetcher,
        p_SitecoreFactory,
        p_SitecoreContext,
        p_CloudPlatformClientFactory,
        LicenseManagerSingleton.LicenseManager,
        new FieldsHandlerUtilityFactory())
    {
    }

    internal AldevelDiagnosticPage(
      IAldevelIndexFetcher p_AldevelIndexFetcher,
      ISitecoreFactory p_SitecoreFactory,
      ISitecoreContext p_SitecoreContext,
      ICloudPlatformClientFactory p_CloudPlatformClientFactory,
      ILicenseManager p_LicenseManager,
      IFieldsHandlerUtilityFactory p_FieldsHandlerUtilityFactory)
    {
      // These checks sit outside the try block, so a null argument throws from the constructor
      // instead of setting m_CanLoadDiagnosticPage to false.
      Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);
      Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);
      Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
      Precondition.NotNull(p_CloudPlatformClientFactory, () => p_CloudPlatformClientFactory);
      Precondition.NotNull(p_LicenseManager, () => p_LicenseManager);
      Precondition.NotNull(p_FieldsHandlerUtilityFactory, () => p_FieldsHandlerUtilityFactory);

      try
      {
        m_AldevelIndexFetcher = p_AldevelIndexFetcher;
        m_LogViewer = new LogViewer();
        m_IndexingUtilities = new IndexingUtilities(p_SitecoreFactory, new ContentSearchManagerWrapper());
        // The databases wrapper is bound to the site that is current when the page is constructed;
        // the publish checks read it later.
        m_CurrentSiteDatabasesWrapper = new CurrentSiteDatabasesWrapper(p_SitecoreContext.GetCurrentSite());

        m_SitecoreFactory = p_SitecoreFactory;
        m_StateVerifierWrapper = new StateVerifierWrapper(m_SitecoreFactory);
        // Initialize runs once per page instance; OnPreRender and RefreshComponentStatesSection
        // read its verification responses afterwards.
        m_StateVerifierWrapper.Initialize();

        m_CloudPlatformClientFactory = p_CloudPlatformClientFactory;
        // The configuration must be loaded before the client is requested below; the client
        // factory, the organization retriever and the URL lookup all take it.
        m_CloudPlatformConfiguration = new CloudPlatformConfigurationLoader().GetCloudPlatformConfiguration();

        m_LicenseManager = p_LicenseManager;
        m_FieldsHandlerUtilityFactory = p_FieldsHandlerUtilityFactory;

        ICloudPlatformClient cloudPlatformClient = m_CloudPlatformClientFactory.GetCloudPlatformClient(m_CloudPlatformConfiguration);
        m_CloudOrganizationInformationRetriever = new CloudOrganizationInformationRetriever(cloudPlatformClient, m_CloudPlatformConfiguration);

        m_FieldUsageRetriever = new FieldUsageRetriever(cloudPlatformClient, m_AldevelIndexFetcher, m_LicenseManager, m_FieldsHandlerUtilityFactory);

        m_CanLoadDiagnosticPage = true;
      }
      catch (Exception ex)
      {
        // Any failure, including one from config loading or client creation, is logged, and the
        // page stays up with refresh turned into a no-op.
        s_Logger.Error("An error occurred while loading the diagnostic page.", ex);
        m_CanLoadDiagnosticPage = false;
      }
    }

    protected Button DownloadDiagnosticPackage;
    protected Button RefreshButton;

    protected HtmlGenericControl TroubleshootingPanel;
    protected HyperLink TroubleshootingGuideLink;

    protected Repeater StateRepeater;

    /// <summary>
    /// Sections follow one pattern: a PlaceHolder paired with an error Label, which
    /// RenderErrorMessage shows in place of the section when its refresh fails.
    /// </summary>
    protected PlaceHolder VersionCompatibilitySection;
    protected Label AldevelForSitecoreVersion;
    protected Label CurrentSitecoreVersion;
    protected Label VersionCompatibilityStatus;
    protected Label VersionCompatibilityErrorMessage;

    protected PlaceHolder CloudInformationSection;
    protected HyperLink CloudPlatformUrl;
    protected Label CloudPlatformUrlErrorMessage;
    protected Label CloudOrganizationName;
    protected Label CloudOrganizationId;
    protected Label CloudOrganizationErrorMessage;

    protected PlaceHolder OnPremisesFieldUsageSection;
    protected Label OnPremisesInstanceFieldCountLabel;

    protected PlaceHolder CloudFieldUsageSection;
    protected CloudFieldStatistics CloudFieldUsage;

    protected PlaceHolder SecurityProviderSection;
    protected Repeater SecurityProvidersDetailsSection;
    protected Label SecurityProviderErrorMessage;

    protected PlaceHolder MissingAldevelConfigFilesSection;
    protected Repeater MissingAldevelConfigRepeater;

    protected PlaceHolder LoadedConfigFilesSection;
    protected Repeater ConfigRepeater;
    protected Label LoadedConfigFilesErrorMessage;

    protected PlaceHolder PublishedItemsSection;
    protected Label PublishedItemsStatus;
    protected Label PublishedItemsErrorMessage;
    protected Button ViewPublishedItemsButton;
    protected Repeater PublishedItemsRepeater;

    protected PlaceHolder IndexingTestSection;
    protected DropDownList IndexNamesDropDownList;
    protected TextBox ItemPathTextBox;
    protected Button IndexButton;
    protected HtmlTableCell IndexingResultContainer;
    protected Literal IndexingResult;
    protected Label IndexingTestErrorMessage;

    protected PlaceHolder LogViewerSection;
    protected DropDownList LogFilesList;
    protected Button ViewLogButton;
    protected Literal LogContent;
    protected Label LogViewerErrorMessage;

    protected PlaceHolder IndexListSection;
    protected Repeater IndexList;
    protected Label IndexListErrorMessage;
    protected Label NoIndexInListErrorMessage;

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      // Runs the security check before any control is reset or any script is registered.
      CheckSecurity(true);

      // Only the first GET resets the controls; postbacks keep what the handlers set.
      if (!IsPostBack)
      {
        InitializeControls();

        // GetPostBackEventReference yields a postback call as if RefreshButton were clicked;
        // registering it as a startup script, with script tags added by the true argument, fires
        // the refresh as soon as the page loads in the browser.
        string refreshScript = Page.ClientScript.GetPostBackEventReference(new PostBackOptions(RefreshButton));
        ClientScript.RegisterStartupScript(GetType(), "RefreshButton", refreshScript, true);
      }
    }

    protected override void OnPreRender(EventArgs p_Event)
    {
      base.OnPreRender(p_Event);
      // Set on every request, postbacks included, so the download button always opens the package
      // page in a new tab.
      DownloadDiagnosticPackage.OnClientClick = string.Format(
        "window.open('{0}','_blank');",
        DIAGNOSTIC_PACKAGE_PAGE_URI);

      // Only the first GET binds the state list here; on postbacks RefreshComponentStatesSection
      // rebinds after asking the wrapper to re-verify.
      if (!IsPostBack)
      {
        BindControlToData(StateRepeater, m_StateVerifierWrapper.GetVerificationResponses());
        RefreshComponentStatesHeader();
      }
    }

    protected void HandleIndexButtonClick(object p_Sender, EventArgs p_Event)
    {
      string indexingResult;
      // TryRefresh gets the selected index name and the typed item path; its bool picks the CSS
      // class, and its out text is shown in either case.
      bool isIndexingCompleted = m_IndexingUtilities.TryRefresh(
        IndexNamesDropDownList.SelectedValue,
        ItemPathTextBox.Text,
        out indexingResult);

      IndexingResult.Text = indexingResult;
      IndexingResultContainer.Attributes.Add(
        "class",
        isIndexingCompleted ? "status-success" : "status-failure");
      // The log file list is read again afterwards, so a log file written during the indexing run
      // can be chosen.
      RefreshLogViewerSection();
    }

    protected void HandleRefreshButtonClick(object p_Sender, EventArgs p_Event)
    {
      // When construction failed the helpers may be null, so every section is skipped and the page
      // keeps its initial state.
      if (m_CanLoadDiagnosticPage)
      {
        InitializeControls();

        // Order matters for the cloud block: RefreshCloudPlatformUrl shows
        // CloudInformationSection, and a later failure in RefreshCurrentCloudOrganization hides
        // the whole section, URL included; if only the URL fails, a successful organization lookup
        // shows the section again while the URL error label stays visible.
        RefreshComponentStatesSection();
        RefreshCloudPlatformUrl();
        RefreshCurrentCloudOrganization();
        RefreshSecurityProviderSection();
        RefreshConfigFilesSection();
        RefreshPublishedItemsSection();
        RefreshVersionInformationSection();
        RefreshIndexListSection();
        RefreshTestIndexingSection();
        RefreshLogViewerSection();
      }
    }

    protected void HandleViewLogButtonClick(object p_Sender, EventArgs p_Event)
    {
      DisplaySelectedLogFile();
    }

    protected void HandleViewPublishedItemsButtonClick(object p_Sender, EventArgs p_Event)
    {
      // The repeater's own visibility decides between loading details and collapsing them;
      // RefreshPublishedItemsSection hides it, so the first click after a refresh always loads.
      if (!PublishedItemsRepeater.Visible)
      {
        DisplayPublishedItemDetails();
      }
      else
      {
        PublishedItemsRepeater.Visible = false;
        ViewPublishedItemsButton.Text = SHOW_DETAILS_CAPTION;
      }
    }

    private IEnumerable<string> GetLogFilesList()
    {
      // Sitecore's configured log folder, which may be a virtual or an absolute path.
      string logFolder = Sitecore.Configuration.Settings.LogFolder;

      string logPath;
      // MapPath is tried first; an HttpException is taken to mean the setting is already absolute,
      // and the raw setting is then used as it is.
      try
      {
        logPath = Sitecore.IO.FileUtil.MapPath(logFolder);
      }
      catch (HttpException e)
      {
         s_Logger.Debug("Unable to map path. Will assume folder path was absolute.", e);
        logPath = Sitecore.Configuration.Settings.LogFolder;
      }

        var logFolderFilesInfo = new DirectoryInfo(logPath);

      // GetFiles runs at once and may throw, for example DirectoryNotFoundException, inside the
      // caller's try; the sort and projection run when binding enumerates them. Files written at
      // 10:00 and 11:00 list the 11:00 one first.
      return logFolderFilesInfo.GetFiles()
        .OrderByDescending(f => f.LastWriteTime)
        .Select(f => f.Name);
    }

    private string GetLogFileContent(string p_FilePath)
    {
      // FileShare.ReadWrite lets the file open while the logger still holds it for writing; the
      // stream is disposed once the viewer returns the content.
      using (var logStream = File.Open(p_FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
      {
        return m_LogViewer.GetLogFileContent(logStream);
      }
    }

    private IEnumerable<string> GetIndexNamesList()
    {
      // Both the fetch and the lazy name projection run within RefreshTestIndexingSection's try,
      // the projection during DataBind.
      return m_AldevelIndexFetcher.GetAldevelSearchIndexes().Select(index => index.Name);
    }

    private void RefreshComponentStatesHeader()
    {
      // This only shows the panel; InitializeControls hides it again at the start of each refresh.
      if (m_StateVerifierWrapper.HasAFailedTest())
      {
        TroubleshootingPanel.Visible = true;
      }
    }

    private void RefreshComponentStatesSection()
    {
      // The wrapper must re-verify before its responses are read, or the repeater would show the
      // results from construction time.
      m_StateVerifierWrapper.RefreshComponentStatesSection();
      BindControlToData(StateRepeater, m_StateVerifierWrapper.GetVerificationResponses());
      RefreshComponentStatesHeader();
    }

    private void RefreshVersionInformationSection()
    {
      try
      {
        // Both versions, the message and the CSS class come from one resolver; the section is
        // shown only after all four are assigned, so a failure midway takes the error path, which
        // hides it.
        IVersionCompatibilityResolver versionCompatibilityResolver = new VersionCompatibilityResolver();

        AldevelForSitecoreVersion.Text = versionCompatibilityResolver.AldevelForSitecoreVersion.ToString();
        CurrentSitecoreVersion.Text = versionCompatibilityResolver.SitecoreVersion.ToString();
        VersionCompatibilityStatus.Text = versionCompatibilityResolver.CompatibilityDiagnosticState.Message;
        VersionCompatibilityStatus.CssClass = versionCompatibilityResolver.CompatibilityDiagnosticState.CssClass;

        VersionCompatibilitySection.Visible = true;
        VersionCompatibilityErrorMessage.Visible = false;
      }
      catch (Exception ex)
      {
        s_Logger.Error("An error occurred while trying to get the Sitecore and Aldevel for Sitecore versions.", ex);
        RenderErrorMessage(VersionCompatibilitySection, VersionCompatibilityErrorMessage, string.Format(UNEXPECTED_ERROR_MESSAGE, ex.Message));
      }
    }

    private void RefreshCloudPlatformUrl()
    {
      try
      {
        CloudPlatformUrlResolver cloudPlatformUrlResolver = new CloudPlatformUrlResolver();
        // The admin UI link is derived from the cloud configuration loaded in the constructor.
        CloudPlatformUrl.NavigateUrl = cloudPlatformUrlResolver.GetAdminUiUrl(m_CloudPlatformConfiguration);

        CloudPlatformUrl.Visible = true;
        CloudInformationSection.Visible = true;
        CloudPlatformUrlErrorMessage.Visible = false;
      }
      catch (Exception ex)
      {
        s_Logger.Error("An error occurred while trying to resolve the Aldevel Cloud portal URL.", ex);
        RenderErrorMessage(CloudInformationSection, CloudPlatformUrlErrorMessage, string.Format(UNEXPECTED_ERROR_MESSAGE, ex.Message));
      }
    }

    private void RefreshCurrentCloudOrganization()
    {
      try
      {
        var cloudOrganizationInformation = m_CloudOrganizationInformationRetriever.GetOrganizationInformation();

        CloudOrganizationName.Text = cloudOrganizationInformation.DisplayName;
        CloudOrganizationId.Text = cloudOrganizationInformation.OrganizationId;

        CloudOrganizationName.Visible = true;
        CloudOrganizationId.Visible = true;
        CloudInformationSection.Visible = true;
        CloudOrganizationErrorMessage.Visible = false;

        // Field usage runs inside this same try, so a failure there is reported as an organization
        // error and hides the whole cloud information section.
        RefreshFieldUsage(cloudOrganizationInformation.IsCloudIndexing);
      }
      catch (Exception ex)
      {
        s_Logger.Error("An error occurred while trying to get the Aldevel Cloud organization information.", ex);
        RenderErrorMessage(CloudInformationSection, CloudOrganizationErrorMessage, string.Format(UNEXPECTED_ERROR_MESSAGE, ex.Message));
      }
    }

    private void RefreshFieldUsage(bool p_IsCloudIndexing)
    {
      // Usage is fetched in either mode. Cloud mode fills the instance, organization and maximum
      // counts; with IsCloudIndexing false, CloudFieldUsageSection is hidden and only
      // NumberOfInstanceFields goes into the label.
      var fieldUsageInformation = m_FieldUsageRetriever.GetFieldUsage();

      CloudFieldUsageSection.Visible = p_IsCloudIndexing;
      OnPremisesFieldUsageSection.Visible = !p_IsCloudIndexing;

      if (p_IsCloudIndexing)
      {
        CloudFieldUsage.NumberOfInstanceFields = fieldUsageInformation.NumberOfInstanceFields;
        CloudFieldUsage.NumberOfOrganizationFields = fieldUsageInformation.NumberOfOrganizationFields;
        CloudFieldUsage.MaximumNumberOfOrganizationFields = fieldUsageInformation.MaximumNumberOfOrganizationFields;
      }
      else
      {
        OnPremisesInstanceFieldCountLabel.Text = fieldUsageInformation.NumberOfInstanceFields.ToString();
      }
    }

    private void RefreshSecurityProviderSection()
    {
      // The section needs a valid license, a cloud-only license and at least one index with
      // permissions on; && stops at the first false. These calls sit outside the try, so their
      // exceptions reach the refresh handler.
      if (m_LicenseManager.IsLicenseValid() && m_LicenseManager.GetLicenseInformation().IsCloudOnlyLicense && IsIndexPermissionsEnabled())
      {
        try
        {
          var securityProvidersDetailsFetcher = new SecurityProvidersDetailsFetcher();
          IEnumerable<SecurityProviderDetails> securityProvidersDetails = securityProvidersDetailsFetcher.GetAllSecurityProvidersDetails(m_AldevelIndexFetcher);

          BindControlToData(SecurityProvidersDetailsSection, securityProvidersDetails);
          SecurityProviderSection.Visible = true;
          SecurityProviderErrorMessage.Visible = false;
        }
        catch (SystemException ex)
        {
          s_Logger.Error("An error occurred while trying to get the Aldevel for Sitecore security providers details.", ex);
          RenderErrorMessage(SecurityProviderSection, SecurityProviderErrorMessage, string.Format(UNEXPECTED_ERROR_MESSAGE, ex.Message));
        }
        catch (Framework.Exceptions.AldevelSearchProviderException ex)
        {
          s_Logger.Error("An error occurred while trying to get the Aldevel for Sitecore security providers details.", ex);
          RenderErrorMessage(SecurityProviderSection, SecurityProviderErrorMessage, string.Format(UNEXPECTED_ERROR_MESSAGE, ex.Message));
        }
      }
      else
      {
        // When the conditions fail, both the section and its error label are hidden, so neither
        // shows.
        SecurityProviderSection.Visible = false;
        SecurityProviderErrorMessage.Visible = false;
      }
    }

    private void RefreshConfigFilesSection()
    {
      try
      {
        ILoadedAldevelConfigFiles loadedAldevelConfigFiles = new LoadedAldevelConfigFiles();
        IEnumerable<string> missingAldevelConfigFiles = loadedAldevelConfigFiles.GetMissingAldevelConfigFiles();
        // The missing-files list is bound and shown only when non-empty; this method never hides
        // its section. Only SystemException is caught here, and it is not logged.
        if (missingAldevelConfigFiles.Any())
        {
          BindControlToData(MissingAldevelConfigRepeater, missingAldevelConfigFiles);
          MissingAldevelConfigFilesSection.Visible = true;
        }

        BindControlToData(ConfigRepeater, loadedAldevelConfigFiles.GetLoadedAldevelConfigFiles());
        LoadedConfigFilesSection.Visible = true;
        LoadedConfigFilesErrorMessage.Visible = false;
      }
      catch (SystemException ex)
      {
        RenderErrorMessage(LoadedConfigFilesSection, LoadedConfigFilesErrorMessage, string.Format(UNEXPECTED_ERROR_MESSAGE, ex.Message));
      }
    }

    private void RefreshPublishedItemsSection()
    {
      try
      {
        // The section is shown and the details repeater collapsed before querying, matching the
        // Show Details caption that InitializeControls set earlier in the same refresh.
        PublishedItemsSection.Visible = true;
        PublishedItemsErrorMessage.Visible = false;
        PublishedItemsRepeater.Visible = false;

        IDatabaseWrapper database;
        IDatabaseWrapper contentDatabase;
        bool validateContentDatabase;

        GetCurrentSiteDatabases(out database, out contentDatabase, out validateContentDatabase);

        bool itemsPublished = AreAllAldevelItemsPublished(validateContentDatabase);

        // The details button appears only when something is unpublished; the status text and the
        // info or error CSS class follow the same flag.
        ViewPublishedItemsButton.Visible = !itemsPublished;
        PublishedItemsStatus.Text = itemsPublished ? ALDEVEL_ITEMS_PUBLISHED : ALDEVEL_ITEMS_NOT_PUBLISHED;
        PublishedItemsStatus.CssClass = itemsPublished ? "info" : "error";
      }
      catch (Exception ex)
      {
        RenderErrorMessage(
          PublishedItemsSection,
          PublishedItemsErrorMessage,
          string.Format(UNEXPECTED_ERROR_MESSAGE, ex.Message));
      }
    }

    private void RefreshTestIndexingSection()
    {
      try
      {
        // On any failure the section is replaced by the fixed indexing test message, which does
        // not include the exception text.
        BindControlToData(IndexNamesDropDownList, GetIndexNamesList());
        IndexingTestSection.Visible = true;
        IndexingTestErrorMessage.Visible = false;
      }
      catch (Exception ex)
      {
        s_Logger.Error("An error occurred while trying to get the list of search indexes.", ex);
        RenderErrorMessage(IndexingTestSection, IndexingTestErrorMessage, INDEXING_TEST_ERROR_MESSAGE);
      }
    }

    private void RefreshIndexListSection()
    {
      try
      {
        var indexDetailsFetcher = new IndexDetailsFetcher();
        var indexDetails = indexDetailsFetcher.GetIndexDetails();

        // With no indexes, NoIndexInListErrorMessage is shown and the section's visibility is left
        // unchanged.
        if (indexDetails.Any())
        {
          BindControlToData(IndexList, indexDetails);
          IndexListSection.Visible = true;
          IndexListErrorMessage.Visible = false;
          NoIndexInListErrorMessage.Visible = false;
        }
        else
        {
          NoIndexInListErrorMessage.Visible = true;
        }
      }
      catch (Exception ex)
      {
        s_Logger.Error("An error occurred while trying to get the list of search indexes.", ex);
        RenderErrorMessage(IndexListSection, IndexListErrorMessage, string.Format(INDEX_LIST_ERROR_MESSAGE, ex.Message));
      }
    }

    private void RefreshLogViewerSection()
    {
      try
      {
        BindControlToData(LogFilesList, GetLogFilesList());
        LogViewerSection.Visible = true;
        LogViewerErrorMessage.Visible = false;
      }
      catch (SystemException ex)
      {
        RenderErrorMessage(LogViewerSection, LogViewerErrorMessage, string.Format(LOG_VIEWER_ERROR_MESSAGE, ex.Message));
      }
    }

    private void DisplaySelectedLogFile()
    {
      try
      {
        var directoryInfo = new DirectoryInfo(FileUtil.MapPath(Sitecore.Configuration.Settings.LogFolder));
        // GetFullPath resolves "..", and Path.Combine returns the selection itself when it is
        // rooted, so the check below sees the final location. With folder C:\logs and selection
        // ..\web.config the full path is C:\web.config, which fails the prefix test.
        string filePath = Path.GetFullPath(Path.Combine(directoryInfo.FullName, LogFilesList.SelectedValue));
        // The trailing separator keeps a sibling folder with the same prefix from matching:
        // C:\logs2\a.txt does not start with C:\logs\. Case is ignored in the comparison.
        string logFolderPath = directoryInfo.FullName.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        if (!filePath.StartsWith(logFolderPath, StringComparison.OrdinalIgnoreCase))
        {
          // UnauthorizedAccessException is a SystemException, so it lands in the catch below and
          // shows as a log viewer error.
          throw new UnauthorizedAccessException("The selected log file is not located in the log folder.");
        }

        LogContent.Text = GetLogFileContent(filePath);
        // An empty file would render nothing, so fixed text replaces it.
        if (string.IsNullOrEmpty(LogContent.Text))
        {
          LogContent.Text = "Log file is empty";
        }

        LogViewerSection.Visible = true;
        LogViewerErrorMessage.Visible = false;
      }
      catch (SystemException ex)
      {
        RenderErrorMessage(LogViewerSection, LogViewerErrorMessage, string.Format(LOG_VIEWER_ERROR_MESSAGE, ex.Message));
      }
    }

    private void DisplayPublishedItemDetails()
    {
      try
      {
        // The repeater is made visible before binding; if anything below throws, the catch hides
        // the whole published items section instead.
        PublishedItemsRepeater.Visible = true;

        IDatabaseWrapper database;
        IDatabaseWrapper contentDatabase;
        bool validateContentDatabase;

        GetCurrentSiteDatabases(out database, out contentDatabase, out validateContentDatabase);

        // Binding must come before SetDatabaseColumnVisibility, which looks up cells inside the
        // repeater's first item that this binding creates.
        DisplayAldevelItemsPublishedStatus(validateContentDatabase);

        // The database column is labelled with its name when a site database exists; the content
        // database column is labelled only when content database validation is on, otherwise its
        // cell is hidden.
        SetDatabaseColumnVisibility(
          database != null,
          "PublishedItemsDatabaseName",
          "PublishedItemsDatabaseHeaderColumn",
          database);

        SetDatabaseColumnVisibility(
          validateContentDatabase,
          "PublishedItemsContentDatabaseName",
          "PublishedItemsContentDatabaseHeaderColumn",
          contentDatabase);

        // The caption flips so the next click collapses the details.
        ViewPublishedItemsButton.Text = HIDE_DETAILS_CAPTION;
      }
      catch (Exception ex)
      {
        RenderErrorMessage(
          PublishedItemsSection,
          PublishedItemsErrorMessage,
          string.Format(UNEXPECTED_ERROR_MESSAGE, ex.Message));
        s_Logger.Error("An error occurred while trying to get the Aldevel for Sitecore items published status.", ex);
      }
    }

    private bool IsIndexPermissionsEnabled()
    {
      // Any returns false for an empty sequence and stops at the first index whose communication
      // reports permissions enabled.
      IEnumerable<IProviderIndex> indexes = m_AldevelIndexFetcher.GetDistinctIndexByCommunication();
      return indexes.Any(providerIndex => providerIndex.IndexCommunication.IsIndexPermissionsEnabled());
    }

    private void GetCurrentSiteDatabases(
      out IDatabaseWrapper p_Database,
      out IDatabaseWrapper p_ContentDatabase,
      out bool p_ValidateContentDatabase)
    {
      // Copies the three values from the wrapper created in the constructor, so callers get them
      // in one call.
      p_Database = m_CurrentSiteDatabasesWrapper.Database;
      p_ContentDatabase = m_CurrentSiteDatabasesWrapper.ContentDatabase;
      p_ValidateContentDatabase = m_CurrentSiteDatabasesWrapper.ValidateContentDatabase;
    }

    private bool AreAllAldevelItemsPublished(bool p_ValidateContentDatabase)
    {
      // A new retriever over the same site databases wrapper is built on each call; it reports one
      // bool for all items.
      var itemPublishedStatusRetriever = new AldevelItemPublishedStatusRetriever(m_CurrentSiteDatabasesWrapper);
      return itemPublishedStatusRetriever.AreAllItemsPublished(p_ValidateContentDatabase);
    }

    private void DisplayAldevelItemsPublishedStatus(bool p_ValidateContentDatabase)
    {
      // The same retriever type, here returning a status list for each item, which becomes the
      // details repeater's data.
      var itemPublishedStatusRetriever = new AldevelItemPublishedStatusRetriever(m_CurrentSiteDatabasesWrapper);
      IList<AldevelItemPublishedStatus> publishedStatus = itemPublishedStatusRetriever.GetPublishedStatus(p_ValidateContentDatabase);
      BindControlToData(PublishedItemsRepeater, publishedStatus);
    }

    private void SetDatabaseColumnVisibility(
      bool p_DisplayDatabaseColumn,
      string p_HeaderControlName,
      string p_ColumnControlName,
      IDatabaseWrapper p_Database)
    {
      if (p_DisplayDatabaseColumn)
      {
        // Controls[0] is the repeater's first item, its header when a header template exists; with
        // no items it throws ArgumentOutOfRangeException, which DisplayPublishedItemDetails
        // catches. A control not found is skipped by the null checks.
        var labelControl = PublishedItemsRepeater.Controls[0].FindControl(p_HeaderControlName) as Label;
        if (labelControl != null)
        {
          labelControl.Text = p_Database.Name;
        }
      }
      else
      {
        var controlToBeRemoved = PublishedItemsRepeater.Controls[0].FindControl(p_ColumnControlName) as HtmlTableCell;
        if (controlToBeRemoved != null)
        {
          controlToBeRemoved.Visible = false;
        }
      }
    }

    private void RenderErrorMessage(
      PlaceHolder p_Section,
      Label p_ErrorMessageLabel,
      string p_ErrorMessage)
    {
      // Hides the section and shows its label with the error class; callers usually pass a message
      // with the exception text filled in by a format constant.
      p_Section.Visible = false;
      p_ErrorMessageLabel.Text = p_ErrorMessage;
      p_ErrorMessageLabel.Visible = true;
      p_ErrorMessageLabel.CssClass = "error";
    }

    private void InitializeControls()
    {
      // Called on first load and at the start of each refresh, so the troubleshooting panel stays
      // hidden unless RefreshComponentStatesHeader later finds a failed test.
      ItemPathTextBox.Text = DEFAULT_TEST_INDEXING_PATH;
      LogContent.Text = string.Empty;
      ViewPublishedItemsButton.Text = SHOW_DETAILS_CAPTION;
      TroubleshootingPanel.Visible = false;
      TroubleshootingGuideLink.NavigateUrl = "https://developers.example/x/rADvAQ";
    }

    private void BindControlToData(dynamic p_Control, IEnumerable p_Data)
    {
      // dynamic lets Repeater, DropDownList and the custom controls share one helper; a control
      // without DataSource or DataBind fails only at run time with a binder exception. DataBind
      // enumerates p_Data, so deferred queries run here, inside the caller's try.
      p_Control.DataSource = p_Data;
      p_Control.DataBind();
    }
  }
}
