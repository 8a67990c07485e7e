/*
 * Wizard page that asks where CES is installed and for an index path, then writes that path to the
 * custom configuration file through IndexPathConfigurationHandler. The base page drives the cycle:
 * it reads the form values, validates them, shows messages and asks for the update values.
 * Clicking a radio button toggles the panels. The remote choice is kept in view state and copied
 * into the shared wizard state. SetCurrentState must be called before ReadFormValues, because the
 * IsCesInstalledOnARemoteServer setter writes to that state.
 */
using System;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Applications.Configuration;
using Aldevel.SearchProvider.Applications.Features;
using Aldevel.SearchProvider.Applications.States;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  public class ConfigureIndexPathWizardFormPage :
      ConfigurationFileUpdaterWizardFormPage<IndexPathConfigurationValues>,
      IStatefulWizardFormPage<AldevelConfigurationWizardState>
  {
    /// <summary>
    /// {0} is filled with the updated configuration file name in InitializeFormValues.
    /// </summary>
    private const string STEP_DESCRIPTION_TEXT =
        "This step will configure the {0} file by updating the values of the CesConfigurationPath and SearchCertificatePath settings.";

    /// <summary>
    /// {0} is filled in DisplayIndexPathPanel with either the empty local text or the remote
    /// suffix.
    /// </summary>
    private const string PATH_DESCRIPTION_TEXT_FORMAT =
        "If you have not performed the CES First-Time Setup yet, Aldevel for Sitecore will create a Aldevel index at the specified location{0}. If the specified folder already exists, it must be empty. Otherwise, it will be created.";

    private const String PATH_LOCAL_DESCRIPTION_TEXT = "";
    private const String PATH_REMOTE_DESCRIPTION_TEXT = " on the remote server";

    /// <summary>
    /// View state key that keeps the remote selection across postbacks.
    /// </summary>
    private const String IS_CES_INSTALLED_ON_A_REMOTE_SERVER_VIEW_STATE_KEY_NAME =
        "IsCesInstalledOnARemoteServer";

    private String m_IndexPath;

    /// <summary>
    /// These validation flags are set by ValidateFormValues and read by DisplayValidationMessages;
    /// a flag is only assigned when its check actually runs.
    /// </summary>
    private Boolean m_IsRadioButtonSelectionValid;
    private Boolean m_IsIndexPathValid;
    private Boolean m_IsIndexPathFormatValid;

    protected Literal StepDescriptionLiteral;
    protected Radiobutton LocalServerRadioButton;
    protected Radiobutton NotInstalledRadioButton;
    protected Radiobutton RemoteServerRadioButton;
    protected Literal SelectACesInstallationTypeMessageLiteral;
    protected Border IndexPathPanel;
    protected Edit IndexPathEdit;
    protected Literal EnterIndexPathMessageLiteral;
    protected Literal EnterValidIndexPathMessageLiteral;
    protected Border RemoteServerAdditionalPathDetailsPanel;
    protected Literal IndexPathDescriptionLiteral;
    protected Border NotInstalledInstructionsPanel;
    protected Border RemoteServerAdditionalStepPanel;

    /// <summary>
    /// Shared wizard state that receives the remote-install flag; it is null until SetCurrentState
    /// is called.
    /// </summary>
    private AldevelConfigurationWizardState m_CurrentState;

    #region Constructors
    public ConfigureIndexPathWizardFormPage()
        : this(new SitecoreContextWrapper(),
               "Aldevel.SearchProvider.Custom.config", "Aldevel.SearchProvider.Custom.config.example",
               new SearchProviderEnabledValidator()) { }

    public ConfigureIndexPathWizardFormPage(
        ISitecoreContext p_SitecoreContext,
        String p_ConfigurationFileName, String p_ExampleConfigurationFileName,
        IInstalledFeatureValidator p_SearchProviderEnabledValidator)
        : base(p_SitecoreContext, p_ConfigurationFileName, p_ExampleConfigurationFileName)
    {
      Precondition.NotNull(p_SearchProviderEnabledValidator, () => p_SearchProviderEnabledValidator);

      FeatureValidator = p_SearchProviderEnabledValidator;
    }
    #endregion

    public void SetCurrentState(AldevelConfigurationWizardState p_CurrentState)
    {
      m_CurrentState = p_CurrentState;
    }

    /// <summary>
    /// Each radio button click runs DisplayIndexPathPanel so the panels follow the current
    /// selection.
    /// </summary>
    protected override void OnLoad(EventArgs p_Args)
    {
      LocalServerRadioButton.OnClick += (sender, eventArgs) => DisplayIndexPathPanel();
      NotInstalledRadioButton.OnClick += (sender, eventArgs) => DisplayIndexPathPanel();
      RemoteServerRadioButton.OnClick += (sender, eventArgs) => DisplayIndexPathPanel();

      base.OnLoad(p_Args);
    }

    protected override IConfigurationFileHandler<IndexPathConfigurationValues> GetConfigurationFileHandler()
    {
      return new IndexPathConfigurationHandler(
          GetUpdatedConfigurationFilePath(), new SitecoreFeaturesResolver());
    }

    protected override void InitializeChildControlsIds()
    {
      StepDescriptionLiteral.ID = ID + "_IndexPathStepDescriptionLiteral";
    }

    protected override void InitializeFormValues(IndexPathConfigurationValues p_InitialValues)
    {
      // Shows the file name resolved by the base page rather than the constant passed to the
      // constructor.
      StepDescriptionLiteral.Text = String.Format(STEP_DESCRIPTION_TEXT, GetUpdatedConfigurationFileName());

      IndexPathPanel.Visible = false;

      // Pre-fills a default index path each time the form values are initialized.
      IndexPathEdit.Value = "C:\\CES7";

      NotInstalledInstructionsPanel.Visible = false;
    }

    protected override void HideValidationMessages()
    {
      SelectACesInstallationTypeMessageLiteral.Visible = false;
      EnterIndexPathMessageLiteral.Visible = false;
      EnterValidIndexPathMessageLiteral.Visible = false;
    }

    /// <summary>
    /// The remote flag is stored, and pushed into the wizard state, while reading, before any
    /// validation runs.
    /// </summary>
    protected override void ReadFormValues()
    {
      IsCesInstalledOnARemoteServer = RemoteServerRadioButton.Checked;
      m_IndexPath = IndexPathEdit.Value.Trim();
    }

    /// <summary>
    /// Checks run in sequence: selection, then non-empty path, then format. For example, Local with
    /// "C:\Index" passes the first two checks, is normalized, and then has its format checked.
    /// Checking only the not-installed option counts as no selection here.
    /// </summary>
    protected override Boolean ValidateFormValues()
    {
      m_IsRadioButtonSelectionValid = IsAnyCesInstallationTypeRadioButtonChecked();

      if (m_IsRadioButtonSelectionValid)
      {
        m_IsIndexPathValid = IsFormValueNotEmpty(m_IndexPath);

        if (m_IsIndexPathValid)
        {
          NormalizeIndexPath();

          m_IsIndexPathFormatValid = ValidateIndexPathFormat();
        }
      }

      return m_IsRadioButtonSelectionValid && m_IsIndexPathValid && m_IsIndexPathFormatValid;
    }

    /// <summary>
    /// The format message is shown only when a path was entered, so the empty-path and bad-format
    /// messages never appear together.
    /// </summary>
    protected override void DisplayValidationMessages()
    {
      DisplayInvalidFormValueMessage(m_IsRadioButtonSelectionValid, SelectACesInstallationTypeMessageLiteral);
      DisplayInvalidFormValueMessage(m_IsIndexPathValid, EnterIndexPathMessageLiteral);

      if (m_IsIndexPathValid)
      {
        DisplayInvalidFormValueMessage(m_IsIndexPathFormatValid, EnterValidIndexPathMessageLiteral);
      }
    }

    protected override IndexPathConfigurationValues GetUpdateValues()
    {
      return new IndexPathConfigurationValues { CesIndexPath = m_IndexPath };
    }

    protected override String GetConfigurationFileUpdateErrorMessage()
    {
      return "An error occurred while trying to update the index path configuration.";
    }

    /// <summary>
    /// Shows the path panel only for Local or Remote, shows the remote detail and step panels only
    /// for Remote, and shows the instructions only for not-installed.
    /// </summary>
    private void DisplayIndexPathPanel()
    {
      var isRemoteSelected = RemoteServerRadioButton.Checked;
      var isMissingSelected = NotInstalledRadioButton.Checked;

      IndexPathPanel.Visible = IsAnyCesInstallationTypeRadioButtonChecked();
      RemoteServerAdditionalPathDetailsPanel.Visible = isRemoteSelected;

      IndexPathDescriptionLiteral.Text = String.Format(PATH_DESCRIPTION_TEXT_FORMAT, isRemoteSelected ? PATH_REMOTE_DESCRIPTION_TEXT : PATH_LOCAL_DESCRIPTION_TEXT);

      RemoteServerAdditionalStepPanel.Visible = isRemoteSelected;
      NotInstalledInstructionsPanel.Visible = isMissingSelected;
    }

    /// <summary>
    /// Only the Local and Remote buttons count as a CES installation type.
    /// </summary>
    private Boolean IsAnyCesInstallationTypeRadioButtonChecked()
    {
      return LocalServerRadioButton.Checked || RemoteServerRadioButton.Checked;
    }

    /// <summary>
    /// Runs before the format check, so the format check and GetUpdateValues both see the
    /// normalized path.
    /// </summary>
    private void NormalizeIndexPath()
    {
      m_IndexPath = FileUtilities.EnsureTrailingBackSlash(m_IndexPath);
    }

    private Boolean ValidateIndexPathFormat()
    {
      return FileUtilities.IsWellFormedAbsoluteDirectoryPath(m_IndexPath);
    }

    /// <summary>
    /// Returns false when the key is absent, as on first load.
    /// </summary>
    public Boolean IsCesInstalledOnARemoteServer
    {
      get
      {
        var viewState = ViewState[IS_CES_INSTALLED_ON_A_REMOTE_SERVER_VIEW_STATE_KEY_NAME];

        return viewState == null ? false : (Boolean) viewState;
      }
      private set
      {
        ViewState[IS_CES_INSTALLED_ON_A_REMOTE_SERVER_VIEW_STATE_KEY_NAME] = value;

        m_CurrentState.IsOnPremiseRemoteInstall = value;
      }
    }
  }
}
