using System;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Applications.Configuration;
using Aldevel.SearchProvider.Applications.Features;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  /// <summary>
  /// The configure queue wizard form page.
  /// </summary>
  public class ConfigureQueueWizardFormPage : ConfigurationFileUpdaterWizardFormPage<QueueConfigurationValues>
  {
    /// <summary>
    /// The default credentials details text.
    /// </summary>
    private const string DEFAULT_CREDENTIALS_DETAILS_TEXT = "The default username is \"{0}\" and the default password is \"{1}\". ";

    /// <summary>
    /// The step description text.
    /// </summary>
    private const string STEP_DESCRIPTION_TEXT = "This step will configure the {0} file by updating the values of the QueueUri, QueueUsername and QueuePassword settings.";

    /// <summary>
    /// The queue uri.
    /// </summary>
    private string m_QueueUri;

    /// <summary>
    /// The queue username.
    /// </summary>
    private string m_QueueUsername;

    /// <summary>
    /// The queue password.
    /// </summary>
    private string m_QueuePassword;

    /// <summary>
    /// True if the queue uri is valid.
    /// </summary>
    private bool m_IsQueueUriValid;

    /// <summary>
    /// True if the queue username is valid.
    /// </summary>
    private bool m_IsQueueUsernameValid;

    /// <summary>
    /// True if the queue password is valid.
    /// </summary>
    private bool m_IsQueuePasswordValid;

    /// <summary>
    /// The default credentials details literal.
    /// </summary>
    protected Literal DefaultCredentialsDetailsLiteral;

    /// <summary>
    /// The step description literal.
    /// </summary>
    protected Literal StepDescriptionLiteral;

    /// <summary>
    /// The queue uri edit.
    /// </summary>
    protected Edit QueueUriEdit;

    /// <summary>
    /// The queue username edit.
    /// </summary>
    protected Edit QueueUsernameEdit;

    /// <summary>
    /// The queue password edit.
    /// </summary>
    protected Edit QueuePasswordEdit;

    /// <summary>
    /// The enter queue uri message literal.
    /// </summary>
    protected Literal EnterQueueUriMessageLiteral;

    /// <summary>
    /// The enter queue username message literal.
    /// </summary>
    protected Literal EnterQueueUsernameMessageLiteral;

    /// <summary>
    /// The enter queue password message literal.
    /// </summary>
    protected Literal EnterQueuePasswordMessageLiteral;

    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigureQueueWizardFormPage" /> class.
    /// </summary>
    public ConfigureQueueWizardFormPage()
      : this(new SitecoreContextWrapper(), "Aldevel.SearchProvider.Custom.config", "Aldevel.SearchProvider.Custom.config.example", 
             new SearchProviderEnabledValidator())
    {}

    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigureQueueWizardFormPage"/> class.
    /// </summary>
    /// <param name="p_SitecoreContext">
    /// The sitecore context.
    /// </param>
    /// <param name="p_ConfigurationFileName">
    /// The configuration file name.
    /// </param>
    /// <param name="p_ExampleConfigurationFileName">
    /// The example configuration file name.
    /// </param>
    /// <param name="p_SearchProviderEnabledValidator">
    /// The search provider enabled validator.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// Raised when an argument was null.
    /// </exception>
    public ConfigureQueueWizardFormPage(ISitecoreContext p_SitecoreContext, string p_ConfigurationFileName,
                                        string p_ExampleConfigurationFileName, IInstalledFeatureValidator p_SearchProviderEnabledValidator)
      : base(p_SitecoreContext, p_ConfigurationFileName, p_ExampleConfigurationFileName)
    {
      Precondition.NotNull(p_SearchProviderEnabledValidator, () => p_SearchProviderEnabledValidator);

      FeatureValidator = p_SearchProviderEnabledValidator;
    }

    /// <inheritdoc/>
    protected override IConfigurationFileHandler<QueueConfigurationValues> GetConfigurationFileHandler()
    {
      return new QueueConfigurationHandler(GetUpdatedConfigurationFilePath());
    }

    /// <inheritdoc/>
    protected override void InitializeChildControlsIds()
    {
      StepDescriptionLiteral.ID = ID + "_QueueStepDescriptionLiteral";
    }

    /// <inheritdoc/>
    protected override void InitializeFormValues(QueueConfigurationValues p_InitialValues)
    {
      StepDescriptionLiteral.Text = string.Format(STEP_DESCRIPTION_TEXT, GetUpdatedConfigurationFileName());
      // Defaults are used only when no value is stored; the queue URI default is a localhost amqp
      // address.
      QueueUriEdit.Value = GetInitialFormValueOrDefaultWhenNull(p_InitialValues, initialValues => initialValues.QueueUri, "amqp://localhost:5672/");
      QueueUsernameEdit.Value = GetInitialFormValueOrDefaultWhenNull(p_InitialValues, initialValues => initialValues.QueueUsername, "guest");

      string defaultPassword;
      // The stored or default password is shown only during install; when reconfiguring the field
      // starts empty and must be re-entered.
      if(IsInstalling)
      {
        defaultPassword = GetInitialFormValueOrDefaultWhenNull(p_InitialValues, initialValues => initialValues.QueuePassword, "guest");
        // The credentials hint reuses the username field value already filled in above, so it
        // matches what the form shows.
        DefaultCredentialsDetailsLiteral.Text = string.Format(DEFAULT_CREDENTIALS_DETAILS_TEXT, QueueUsernameEdit.Value, defaultPassword);
      }
      else
      {
        defaultPassword = "";
      }

      QueuePasswordEdit.Value = defaultPassword;
    }

    /// <inheritdoc/>
    protected override void HideValidationMessages()
    {
      EnterQueueUriMessageLiteral.Visible = false;
      EnterQueueUsernameMessageLiteral.Visible = false;
      EnterQueuePasswordMessageLiteral.Visible = false;
    }

    /// <inheritdoc/>
    protected override void ReadFormValues()
    {
      m_QueueUri = QueueUriEdit.Value.Trim();
      m_QueueUsername = QueueUsernameEdit.Value.Trim();
      // The password is kept as typed, while the URI and username are trimmed.
      m_QueuePassword = QueuePasswordEdit.Value;
    }

    /// <inheritdoc/>
    protected override bool ValidateFormValues()
    {
      // Only non-emptiness is checked here, so a malformed queue URI is still written to the file.
      m_IsQueueUriValid = IsFormValueNotEmpty(m_QueueUri);
      m_IsQueueUsernameValid = IsFormValueNotEmpty(m_QueueUsername);
      m_IsQueuePasswordValid = IsFormValueNotEmpty(m_QueuePassword);

      return m_IsQueueUriValid && m_IsQueueUsernameValid && m_IsQueuePasswordValid;
    }

    /// <inheritdoc/>
    protected override void DisplayValidationMessages()
    {
      DisplayInvalidFormValueMessage(m_IsQueueUriValid, EnterQueueUriMessageLiteral);
      DisplayInvalidFormValueMessage(m_IsQueueUsernameValid, EnterQueueUsernameMessageLiteral);
      DisplayInvalidFormValueMessage(m_IsQueuePasswordValid, EnterQueuePasswordMessageLiteral);
    }

    /// <inheritdoc/>
    protected override QueueConfigurationValues GetUpdateValues()
    {
      return new QueueConfigurationValues
               {
                 QueueUri = m_QueueUri,
                 QueueUsername = m_QueueUsername,
                 QueuePassword = m_QueuePassword
               };
    }

    /// <inheritdoc/>
    protected override string GetConfigurationFileUpdateErrorMessage()
    {
      return "An error occurred while trying to update the RabbitMQ indexing queue connection configuration.";
    }
  }
}
