/*
 * Wizard page that collects the Search API URI and the application secret, validates them, and
 * writes them through RestEndpointConfigurationHandler into the REST custom configuration file.
 * The base page drives the read, validate, message and update sequence. The page is skipped for
 * cloud installs, based on the shared organization wizard state set through SetCurrentState. The
 * default constructor passes an empty set of other configuration file handler factories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Applications.Configuration;
using Aldevel.SearchProvider.Applications.Features;
using Aldevel.SearchProvider.Applications.States;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  public class ConfigureRestEndpointWizardFormPage :
    ConfigurationFileUpdaterWizardFormPage<RestEndpointConfigurationValues>,
    IStatefulWizardFormPage<IOrganizationWizardState>
  {
    #region Constants

    private const string STEP_DESCRIPTION_TEXT =
      "This step will configure the {0} file by updating the values of the SearchApiUri and ApplicationSecret settings.";

    #endregion

    #region Private Members

    private string m_SearchApiUri;
    private string m_ApplicationSecret;

    /// <summary>
    /// These flags are set by ValidateFormValues and read by DisplayValidationMessages; the format
    /// flag is only assigned when a URI was entered.
    /// </summary>
    private bool m_IsSearchApiUriValid;
    private bool m_IsSearchApiUriFormatValid;
    private bool m_IsApplicationSecretValid;

    private IOrganizationWizardState m_CurrentState;

    #endregion

    #region Web Form Designer Controls

    protected Literal StepDescriptionLiteral;
    protected Edit ApplicationSecretEdit;
    protected Edit SearchApiUriEdit;
    protected Literal EnterSearchApiUriMessageLiteral;
    protected Literal EnterValidSearchApiUriMessageLiteral;
    protected Literal EnterApplicationSecretMessageLiteral;

    #endregion

    #region Constructors

    public ConfigureRestEndpointWizardFormPage()
      : this(
        new SitecoreContextWrapper(),
        "Aldevel.SearchProvider.Rest.Custom.config",
        "Aldevel.SearchProvider.Rest.Custom.config.example",
        Enumerable.Empty<ConfigurationFileHandlerFactory<RestEndpointConfigurationValues>>(),
        new RestEndpointInstalledValidator())
    { }

    public ConfigureRestEndpointWizardFormPage(
      ISitecoreContext p_SitecoreContext,
      string p_ConfigurationFileName, string p_ExampleConfigurationFileName,
      IEnumerable<ConfigurationFileHandlerFactory<RestEndpointConfigurationValues>> p_OtherConfigurationFileHandlerFactories,
      IInstalledFeatureValidator p_ConfiguredRestEndpointValidator)
      : base(p_SitecoreContext, p_ConfigurationFileName, p_ExampleConfigurationFileName, p_OtherConfigurationFileHandlerFactories)
    {
      Precondition.NotNull(p_ConfiguredRestEndpointValidator, () => p_ConfiguredRestEndpointValidator);

      FeatureValidator = p_ConfiguredRestEndpointValidator;
    }

    #endregion

    #region IStatefulWizardPage methods

    /// <summary>
    /// Needs m_CurrentState to be set first; a cloud install hides the page without consulting the
    /// base check.
    /// </summary>
    public override Boolean ShouldDisplayPage()
    {
      return !m_CurrentState.IsCloudInstall && base.ShouldDisplayPage();
    }

    #endregion

    #region ConfigurationFileUpdaterWizardPage methods

    protected override IConfigurationFileHandler<RestEndpointConfigurationValues> GetConfigurationFileHandler()
    {
      // The handler gets Aldevel settings read through the Sitecore settings wrapper.
      return new RestEndpointConfigurationHandler(
        GetUpdatedConfigurationFilePath(), new AldevelSettings(new SettingsWrapper()), new SitecoreFeaturesResolver());
    }

    protected override void InitializeChildControlsIds()
    {
      StepDescriptionLiteral.ID = ID + "_RestEndpointStepDescriptionLiteral";
    }

    protected override void InitializeFormValues(RestEndpointConfigurationValues p_InitialValues)
    {
      StepDescriptionLiteral.Text = String.Format(STEP_DESCRIPTION_TEXT, GetUpdatedConfigurationFileName());
    }

    protected override void HideValidationMessages()
    {
      EnterSearchApiUriMessageLiteral.Visible = false;
      EnterValidSearchApiUriMessageLiteral.Visible = false;
      EnterApplicationSecretMessageLiteral.Visible = false;
    }

    /// <summary>
    /// Both values are trimmed, so a secret made only of spaces counts as empty.
    /// </summary>
    protected override void ReadFormValues()
    {
      m_SearchApiUri = SearchApiUriEdit.Value.Trim();
      m_ApplicationSecret = ApplicationSecretEdit.Value.Trim();
    }

    /// <summary>
    /// The secret is checked independently of the URI, so an empty URI and an empty secret each get
    /// their own message.
    /// </summary>
    protected override Boolean ValidateFormValues()
    {
      m_IsSearchApiUriValid = IsFormValueNotEmpty(m_SearchApiUri);
      if (m_IsSearchApiUriValid)
      {
        m_IsSearchApiUriFormatValid = ValidateSearchApiUriFormat();
      }
      m_IsApplicationSecretValid = IsFormValueNotEmpty(m_ApplicationSecret);

      // When the URI is empty the first term is already false, so the unassigned format flag does
      // not affect the result.
      return m_IsSearchApiUriValid && m_IsSearchApiUriFormatValid && m_IsApplicationSecretValid;
    }

    protected override void DisplayValidationMessages()
    {
      DisplayInvalidFormValueMessage(m_IsSearchApiUriValid, EnterSearchApiUriMessageLiteral);
      // The format message is shown only for a non-empty URI, so it never appears alongside the
      // empty-URI message.
      if (m_IsSearchApiUriValid)
      {
        DisplayInvalidFormValueMessage(m_IsSearchApiUriFormatValid, EnterValidSearchApiUriMessageLiteral);
      }
      DisplayInvalidFormValueMessage(m_IsApplicationSecretValid, EnterApplicationSecretMessageLiteral);
    }

    protected override RestEndpointConfigurationValues GetUpdateValues()
    {
      return new RestEndpointConfigurationValues
      {
        ApplicationSecret = m_ApplicationSecret, SearchApiUri = m_SearchApiUri
      };
    }

    protected override String GetConfigurationFileUpdateErrorMessage()
    {
      return "An error occurred while trying to update the REST endpoint configuration.";
    }

    #endregion

    public void SetCurrentState(IOrganizationWizardState p_CurrentState)
    {
      m_CurrentState = p_CurrentState;
    }

    /// <summary>
    /// RelativeOrAbsolute lets a well-formed relative reference pass as well as an absolute one.
    /// </summary>
    private bool ValidateSearchApiUriFormat()
    {
      return Uri.IsWellFormedUriString(m_SearchApiUri, UriKind.RelativeOrAbsolute);
    }
  }
}
