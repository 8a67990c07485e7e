/*
 * Runs the wizard step that activates the search provider by renaming its example configuration
 * files to drop the trailing .example extension. The list of example files, without the excluded
 * SwitchMasterToWeb example, is read once in the constructor. That one list then drives the file
 * list shown on pre-render, the conflict check and the renames. When the wizard moves on,
 * activation happens only if the checkbox is checked and the feature is not yet installed. If any
 * target file already exists, nothing is renamed, the conflicting names are sent to the client
 * through a JavaScript call, and the step reports failure. The outcome is stored in the shared
 * wizard state as IsAldevelActivated.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration.Fetcher;
using Aldevel.Framework.Configuration.Resolver;
using Aldevel.Framework.Files;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Applications.Features;
using Aldevel.SearchProvider.Applications.States;
using Sitecore.Web;
using Sitecore.Web.UI.HtmlControls;
using Control = System.Web.UI.Control;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
    public class ActivateWizardFormPage : AbstractAldevelStatefulWizardFormPage<AldevelConfigurationWizardState>
    {
        private const string SWITCH_MASTER_TO_WEB_EXAMPLE_CONFIG_FILE_NAME = "SwitchMasterToWeb.Aldevel.config.example";
        /// <summary>
        /// Example files that keep their .example extension. They are matched against the bare file
        /// name, exactly and case-sensitively.
        /// </summary>
        private readonly List<string> m_ShouldNotBeRenamedFileNames = new List<string> { SWITCH_MASTER_TO_WEB_EXAMPLE_CONFIG_FILE_NAME };
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        protected Literal UncheckWarningLiteral;
        protected Border ActivateFilesSection;
        protected Border RemoteOnPremSection;
        protected Checkbox ActivateCheckbox;
        protected Listview UpdatedFilesList;
        protected Listview UpdatedRemoteFilesList;
        protected Border ActivationErrorPanel;
        protected Control FilesPreventingActivationList;
        /// <summary>
        /// Full paths of the example files to rename, fixed at construction. Example files added to
        /// the folders later are not picked up by this instance.
        /// </summary>
        private readonly IEnumerable<string> m_AldevelConfigExampleFilePaths;
        private readonly IFileInfoFactory m_FileInfoFactory;
        private readonly ISheerResponse m_SheerResponse;
        private readonly IConfigFolderPathResolver m_ConfigFolderPathResolver;
        private readonly IAldevelConfigFetcher m_AldevelConfigFetcher;

        public ActivateWizardFormPage()
            : this(new SearchProviderEnabledValidator(), new FileInfoFactory(), new SheerResponseWrapper())
        {
        }

        /// <summary>
        /// Uses the default config fetcher and folder resolver. The validator becomes
        /// FeatureValidator, which decides whether activation is still needed.
        /// </summary>
        public ActivateWizardFormPage(IInstalledFeatureValidator p_InstalledLicenseValidator, IFileInfoFactory p_FileInfoFactory, ISheerResponse p_SheerResponse)
            : this(p_InstalledLicenseValidator, p_FileInfoFactory, p_SheerResponse, new AldevelConfigFetcher(), new ConfigFolderPathResolver())
        {
        }

        internal ActivateWizardFormPage(IInstalledFeatureValidator p_InstalledLicenseValidator, IFileInfoFactory p_FileInfoFactory, ISheerResponse p_SheerResponse, IAldevelConfigFetcher p_AldevelConfigFetcher, IConfigFolderPathResolver p_ConfigFolderPathResolver)
        {
            Precondition.NotNull(p_InstalledLicenseValidator, () => p_InstalledLicenseValidator);
            Precondition.NotNull(p_FileInfoFactory, () => p_FileInfoFactory);
            Precondition.NotNull(p_SheerResponse, () => p_SheerResponse);
            Precondition.NotNull(p_AldevelConfigFetcher, () => p_AldevelConfigFetcher);
            Precondition.NotNull(p_ConfigFolderPathResolver, () => p_ConfigFolderPathResolver);

            m_FileInfoFactory = p_FileInfoFactory;
            FeatureValidator = p_InstalledLicenseValidator;
            m_SheerResponse = p_SheerResponse;
            m_ConfigFolderPathResolver = p_ConfigFolderPathResolver;
            m_AldevelConfigFetcher = p_AldevelConfigFetcher;
            // Reads through m_AldevelConfigFetcher, so this call has to stay after the field
            // assignments above.
            m_AldevelConfigExampleFilePaths = GetConfigFilePathsShouldBeRenamed();
            // The visible section and the file list are rebuilt before every render, so they
            // always follow the current wizard state.
            PreRender += OnPreRender;
        }

        private void OnPreRender(object p_Sender, EventArgs p_EventArgs)
        {
            // Runs first because, for remote installs, it switches the visible section and
            // unchecks ActivateCheckbox before anything else reads them.
            SetUpSections();

            UncheckWarningLiteral.Text = GetUncheckWarningLiteralText();
            Listview l_FilesListControl = GetFilesListControl();
            LoadUpdatedFilesList(l_FilesListControl);
            // Sends the refilled list control to the client through the Sheer response.
            m_SheerResponse.Refresh(l_FilesListControl);
        }

        public override bool ActivePageChangingToNextPage()
        {
            s_Logger.TraceEntering("ActivePageChangingToNextPage");
            // The single & evaluates base.ActivePageChangingToNextPage() even when activation is
            // not wanted. Example: if base returns true, the feature is not installed and the box
            // is checked, the result is true. An installed feature or an unchecked box gives
            // false, and no file is touched.
            bool l_ShouldPerformActivation = base.ActivePageChangingToNextPage() & (!FeatureValidator.IsFeatureInstalled() && ActivateCheckbox.Checked);
            bool l_IsWizardOperationSuccessful = true;
            bool l_IsActivationComplete = false;

            if (l_ShouldPerformActivation)
            {
                // Every destination is checked before any rename, so a single conflict leaves all
                // files untouched instead of half activated.
                List<string> l_FilesCannotBeRenamed = GetFilesCannotBeRenamed();

                if (!l_FilesCannotBeRenamed.Any())
                {
                    foreach (string l_AldevelConfigExampleFilePath in m_AldevelConfigExampleFilePaths)
                    {
                        RenameFile(l_AldevelConfigExampleFilePath);
                    }

                    l_IsActivationComplete = true;
                }
                else
                {
                    UpdateActivationErrorPanel(l_FilesCannotBeRenamed);
                    // Returning false reports the failed step to the wizard, and the error panel
                    // lists the files that block it.
                    l_IsWizardOperationSuccessful = false;
                }
            }

            // Set on every call. It is true only after the renames ran, and false when activation
            // was skipped, blocked, or the feature was already installed.
            CurrentState.IsAldevelActivated = l_IsActivationComplete;

            s_Logger.TraceExiting("ActivePageChangingToNextPage");

            // True whenever no conflict occurred, including when no activation was attempted.
            return l_IsWizardOperationSuccessful;
        }

        protected override void OnLoad(EventArgs p_Args)
        {
            base.OnLoad(p_Args);
            // An empty list hides the error panel and sends no script, which clears any earlier
            // conflict display.
            UpdateActivationErrorPanel(Enumerable.Empty<string>());
        }

        private void SetUpSections()
        {
            bool l_IsOnPremiseRemote = CurrentState.IsOnPremiseRemoteInstall;
            // Remote on-premise installs see the remote section instead of the file section. The
            // checkbox is forced off there, so no local files get renamed.
            ActivateFilesSection.Visible = !l_IsOnPremiseRemote;
            RemoteOnPremSection.Visible = l_IsOnPremiseRemote;

            if (l_IsOnPremiseRemote)
            {
                ActivateCheckbox.Checked = false;
            }
        }

        private string GetUncheckWarningLiteralText()
        {
            // Each configured folder is made absolute under the application base directory, and
            // the results are joined with " and ". Example: folders A and B under C:\site\ give
            // "C:\site\A and C:\site\B".
            IEnumerable<string> l_FullConfigFoldersPaths =
                m_ConfigFolderPathResolver
                .GetAldevelConfigFoldersPaths()
                .Select(folder => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder));

            string l_DisplayedConfigFolderPath = string.Join(" and ", l_FullConfigFoldersPaths);
            return string.Format("If you uncheck this option, a system administrator must remove the .example extension from the configuration files manually. The configuration files are located under {0}.", l_DisplayedConfigFolderPath);
        }

        private void RenameFile(string p_AldevelConfigExampleFilePath)
        {
            string l_DestinationFilePath = GetDestinationFilePath(p_AldevelConfigExampleFilePath);

            // A path with no extension maps to itself, so no move is attempted for it.
            if (!p_AldevelConfigExampleFilePath.Equals(l_DestinationFilePath))
            {
                IFileInfo l_AldevelConfigExampleFile = m_FileInfoFactory.GetFileInfo(p_AldevelConfigExampleFilePath);
                // The destination is known to be free only when CanRenameFile was checked first,
                // as ActivePageChangingToNextPage does before any rename.
                l_AldevelConfigExampleFile.MoveTo(l_DestinationFilePath);
            }
        }

        private List<string> GetFilesCannotBeRenamed()
        {
            List<string> l_FileNames = new List<string>();

            foreach (string l_AldevelConfigExampleFilePath in m_AldevelConfigExampleFilePaths)
            {
                if (!CanRenameFile(l_AldevelConfigExampleFilePath))
                {
                    // Only the file name is collected, because this list is what the error panel
                    // shows.
                    l_FileNames.Add(Path.GetFileName(l_AldevelConfigExampleFilePath));
                }
            }

            return l_FileNames;
        }

        private bool CanRenameFile(string p_AldevelConfigExampleFilePath)
        {
            string l_DestinationFilePath = GetDestinationFilePath(p_AldevelConfigExampleFilePath);
            // Renaming is blocked only by an existing destination file. The source file itself is
            // not examined.
            return !m_FileInfoFactory.GetFileInfo(l_DestinationFilePath).Exists;
        }

        /// <summary>
        /// Drops only the last extension. Example: C:\cfg\Sample.config.example gives the folder
        /// C:\cfg\ and the name Sample.config, so the result is C:\cfg\Sample.config.
        /// </summary>
        private string GetDestinationFilePath(string p_AldevelConfigExampleFilePath)
        {
            string l_ConfigExampleFileName = Path.GetFileName(p_AldevelConfigExampleFilePath);
            string l_ConfigExampleFolderPath = p_AldevelConfigExampleFilePath.Replace(l_ConfigExampleFileName, "");
            string l_AvailableFileName = Path.GetFileNameWithoutExtension(p_AldevelConfigExampleFilePath);
            return Path.Combine(l_ConfigExampleFolderPath, l_AvailableFileName);
        }

        private List<string> GetConfigFilePathsShouldBeRenamed()
        {
            return m_AldevelConfigFetcher.GetExamplesAldevelConfigFilePaths().ToList().FindAll(filePath =>
                {
                    string file = Path.GetFileName(filePath);
                    return !m_ShouldNotBeRenamedFileNames.Contains(file);
                });
        }

        private List<string> GetFileNames(IEnumerable<string> p_FilePaths)
        {
            return p_FilePaths.Select(Path.GetFileName).ToList();
        }

        private void LoadUpdatedFilesList(Control p_UpdatedFilesList)
        {
            // When the list control is absent from the page markup, the step only logs a warning
            // and skips the list.
            if (p_UpdatedFilesList == null)
            {
                s_Logger.Warn("The UpdatedFilesList control cannot be found in the ActivateWizardFormPage page.");
                return;
            }

            // Cleared first because pre-render runs on each request, and without this the items
            // would be appended again.
            p_UpdatedFilesList.Controls.Clear();

            IEnumerable<string> l_FileNames = GetFileNames(m_AldevelConfigExampleFilePaths);
            foreach (string l_FileName in l_FileNames)
            {
                p_UpdatedFilesList.Controls.Add(CreateListItem(l_FileName));
            }
        }

        private void UpdateActivationErrorPanel(IEnumerable<string> p_ConflictingFiles)
        {
            bool hasConflict = p_ConflictingFiles.Any();
            ActivationErrorPanel.Visible = hasConflict;
            if (hasConflict)
            {
                // Each name is encoded as a quoted JavaScript string, so joining them with commas
                // inside brackets forms an array literal. Example: a.config and b.config with
                // client id L produce
                // updateFilesPreventingActivation("L",["a.config","b.config"]);
                IEnumerable<string> filesNamesEncoded = p_ConflictingFiles.Select(fileName => HttpUtility.JavaScriptStringEncode(fileName, true));
                string fileListId = HttpUtility.JavaScriptStringEncode(FilesPreventingActivationList.ClientID, true);
                string jsonStringEncoded = "[" + string.Join(",", filesNamesEncoded) + "]";
                string jsFunction = "updateFilesPreventingActivation(" + fileListId + "," + jsonStringEncoded + ");";
                m_SheerResponse.JavascriptEval(jsFunction);
            }
        }

        private Listview GetFilesListControl()
        {
            // Picks the list inside whichever section SetUpSections made visible.
            return CurrentState.IsOnPremiseRemoteInstall ? UpdatedRemoteFilesList : UpdatedFilesList;
        }

        private Control CreateListItem(string p_ItemValue)
        {
            // Each file name becomes an li element that holds a Literal with the name as its text.
            return new HtmlGenericControl("li") { Controls = { new Literal(p_ItemValue) } };
        }
    }
}
