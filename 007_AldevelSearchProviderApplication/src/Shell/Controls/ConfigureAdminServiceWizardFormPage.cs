using System;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Applications.Configuration;
using Aldevel.SearchProvider.Applications.Features;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  /// <summary>
  /// The configure admin service wizard form page.
  /// </summary>
  public class ConfigureAdminServiceWizardFormPage : ConfigurationFileUpdaterWizardFormPage<AdminServiceConfigurationValues>
  {
    /// <summary>
    /// The step description text.
    /// </summary>
    private const string STEP_DESCRIPTION_TEXT = "This step will configure the {0} file by updating the value of the AdminServiceUri setting. "
                                                 + "If you enable secure communications, it will update the values of the Username and Password settings, in addition to installing the specified certificate in the 'Trusted Root Certification Authorities' store.";

    /// <summary>
    /// The message to display if the admin service uri is invalid.
    /// </summary>
    private const string INVALID_ADMIN_SERVICE_URI_ERROR_MESSAGE = "Please enter a valid Admin Service URI";

    /// <summary>
    /// The message to display if the admin service uri has an unexpected scheme.
    /// </summary>
    private const string INVALID_ADMIN_SERVICE_URI_SCHEME_ERROR_MESSAGE = "Please use the '{0}' scheme in the Admin Service URI";

    /// <summary>
    /// The message to display before the link to modify the admin service security on the server.
    /// </summary>
    private const string SECURITY_DETAILS_CONFIGURATION_PRE_LINK_MESSAGE = "To modify your admin service security details, first modify your admin service security on your server (see ";

    /// <summary>
    /// The message to display after the link to modify the admin service security on the server.
    /// </summary>
    private const string SECURITY_DETAILS_CONFIGURATION_POST_LINK_MESSAGE = "Then, enter the new admin service security information in the form below.";

    /// <summary>
    /// The https scheme.
    /// </summary>
    private const string HTTPS_SCHEME = "https";

    /// <summary>
    /// The admin service uri.
    /// </summary>
    private string m_AdminServiceUri;

    /// <summary>
    /// The admin service username;
    /// </summary>
    private string m_Username;

    /// <summary>
    /// The admin service password.
    /// </summary>
    private string m_Password;

    /// <summary>
    /// True if the admin service uri is valid.
    /// </summary>
    private bool m_IsAdminServiceUriValid;

    /// <summary>
    /// True if the admin service uri scheme is valid.
    /// </summary>
    private bool m_IsAdminServiceUriSchemeValid;

    /// <summary>
    /// True if the admin service username is valid.
    /// </summary>
    private bool m_IsUsernameValid;

    /// <summary>
    /// True if the admin service password is valid.
    /// </summary>
    private bool m_IsPasswordValid;

    /// <summary>
    /// The security details config literal.
    /// </summary>
    protected Literal SecurityDetailsConfigLiteral;

    /// <summary>
    /// The post security details config literal.
    /// </summary>
    protected Literal PostSecurityDetailsConfigLiteral;

    /// <summary>
    /// The step description literal.
    /// </summary>
    protected Literal StepDescriptionLiteral;

    /// <summary>
    /// The admin service uri edit.
    /// </summary>
    protected Edit AdminServiceUriEdit;

    /// <summary>
    /// The admin service username edit.
    /// </summary>
    protected Edit AdminServiceUsernameEdit;

    /// <summary>
    /// The admin service password edit.
    /// </summary>
    protected Edit AdminServicePasswordEdit;

    /// <summary>
    /// The use secure admin service checkbox.
    /// </summary>
    protected Checkbox UseSecureAdminServiceCheckbox;

    /// <summary>
    /// The admin service uri error message literal.
    /// </summary>
    protected Literal AdminServiceUriErrorMessageLiteral;

    /// <summary>
    /// The admin service username error message literal.
    /// </summary>
    protected Literal AdminServiceUsernameErrorMessageLiteral;

    /// <summary>
    /// The admin service password error message literal.
    /// </summary>
    protected Literal AdminServicePasswordErrorMessageLiteral;

    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigureAdminServiceWizardFormPage" /> class.
    /// </summary>
    public ConfigureAdminServiceWizardFormPage()
      : this(new SitecoreContextWrapper(), "Aldevel.SearchProvider.Custom.config", "Aldevel.SearchProvider.Custom.config.example", 
             new SearchProviderEnabledValidator())
    {}

    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigureAdminServiceWizardFormPage"/> class.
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
    /// <exception cref="ArgumentNullException">
    /// Raised when an argument was null.
    /// </exception>
    public ConfigureAdminServiceWizardFormPage(ISitecoreContext p_SitecoreContext, string p_ConfigurationFileName,
                                               string p_ExampleConfigurationFileName, IInstalledFeatureValidator p_SearchProviderEnabledValidator)
      : base(p_SitecoreContext, p_ConfigurationFileName, p_ExampleConfigurationFileName)
    {
      // The validator is null-checked here and assigned to FeatureValidator, like
      // the other configuration pages.
      Precondition.NotNull(p_SearchProviderEnabledValidator, () => p_SearchProviderEnabledValidator);
      FeatureValidator = p_SearchProviderEnabledValidator;
    }

    /// <inheritdoc />
    protected override void OnLoad(EventArgs p_Args)
    {
      base.OnLoad(p_Args);
      // The security-change instructions are shown only when reconfiguring, not during the initial
      // install.
      if(!IsInstalling)
      {
        SecurityDetailsConfigLiteral.Text = SECURITY_DETAILS_CONFIGURATION_PRE_LINK_MESSAGE;
        PostSecurityDetailsConfigLiteral.Text = SECURITY_DETAILS_CONFIGURATION_POST_LINK_MESSAGE;
      }
    }

    /// <inheritdoc/>
    protected override IConfigurationFileHandler<AdminServiceConfigurationValues> GetConfigurationFileHandler()
    {
      return new AdminServiceConfigurationHandler(GetUpdatedConfigurationFilePath());
    }

    /// <inheritdoc/>
    protected override void InitializeChildControlsIds()
    {
      StepDescriptionLiteral.ID = ID + "_AdminServiceStepDescriptionLiteral";
    }

    /// <inheritdoc/>
    protected override void InitializeFormValues(AdminServiceConfigurationValues p_InitialValues)
    {
      StepDescriptionLiteral.Text = string.Format(STEP_DESCRIPTION_TEXT, GetUpdatedConfigurationFileName());
      UseSecureAdminServiceCheckbox.Checked = false;
      // When no stored value exists, the URI falls back to an http localhost address.
      AdminServiceUriEdit.Value = GetInitialFormValueOrDefaultWhenNull(p_InitialValues, initialValues => initialValues.AdminServiceUri, "http://localhost/AdminService");
      AdminServiceUsernameEdit.Value = GetInitialFormValueOrDefaultWhenNull(p_InitialValues, initialValues => initialValues.Username, "");
      // The secure checkbox is inferred from the stored URI, because only the URI keeps that
      // choice between visits.
      if(AdminServiceUriEdit.Value.StartsWith(HTTPS_SCHEME))
      {
        UseSecureAdminServiceCheckbox.Checked = true;
      }
      
      // The password is never pre-filled, so reconfiguring secure access means entering it again.
      AdminServicePasswordEdit.Value = "";
    }

    /// <inheritdoc/>
    protected override void HideValidationMessages()
    {
      AdminServiceUriErrorMessageLiteral.Visible = false;
      AdminServiceUsernameErrorMessageLiteral.Visible = false;
      AdminServicePasswordErrorMessageLiteral.Visible = false;
    }

    /// <inheritdoc/>
    protected override void ReadFormValues()
    {
      // Credentials are cleared first, so an unsecured setup writes empty username and password
      // even when the fields hold text.
      m_Username = "";
      m_Password = "";
      if(UseSecureAdminServiceCheckbox.Checked)
      {
        m_Username = AdminServiceUsernameEdit.Value.Trim();
        // The password is not trimmed, so leading and trailing spaces stay part of it.
        m_Password = AdminServicePasswordEdit.Value;
      }

      m_AdminServiceUri = AdminServiceUriEdit.Value.Trim();
    }

    /// <inheritdoc/>
    protected override bool ValidateFormValues()
    {
      ValidateUri(m_AdminServiceUri, UseSecureAdminServiceCheckbox.Checked
                                       ? Uri.UriSchemeHttps
                                       : Uri.UriSchemeHttp, out m_IsAdminServiceUriValid, out m_IsAdminServiceUriSchemeValid);

      // Credentials count as valid by default and are only checked when secure communication is
      // selected.
      m_IsUsernameValid = true;
      m_IsPasswordValid = true;
      if (UseSecureAdminServiceCheckbox.Checked)
      {
        m_IsUsernameValid = IsFormValueNotEmpty(m_Username);
        m_IsPasswordValid = IsFormValueNotEmpty(m_Password);
      }

      return m_IsAdminServiceUriValid && m_IsAdminServiceUriSchemeValid && m_IsUsernameValid && m_IsPasswordValid;
    }

    /// <inheritdoc/>
    protected override void DisplayValidationMessages()
    {
      // The message text must be set before its visibility is decided, because one literal serves
      // both URI errors.
      SetAdminServiceUriErrorMessage();
      DisplayInvalidFormValueMessage(m_IsAdminServiceUriValid && m_IsAdminServiceUriSchemeValid, AdminServiceUriErrorMessageLiteral);
      DisplayInvalidFormValueMessage(m_IsUsernameValid, AdminServiceUsernameErrorMessageLiteral);
      DisplayInvalidFormValueMessage(m_IsPasswordValid, AdminServicePasswordErrorMessageLiteral);
    }

    /// <inheritdoc/>
    protected override AdminServiceConfigurationValues GetUpdateValues()
    {
      return new AdminServiceConfigurationValues { AdminServiceUri = m_AdminServiceUri, Username = m_Username, Password = m_Password};
    }

    /// <inheritdoc/>
    protected override string GetConfigurationFileUpdateErrorMessage()
    {
      return "An error occurred while trying to update the Admin Service configuration.";
    }

    /// <summary>
    /// Sets the admin service uri error message.
    /// </summary>
    private void SetAdminServiceUriErrorMessage()
    {
      // A malformed URI takes priority; the scheme message is only used when the URI itself
      // parses.
      if(!m_IsAdminServiceUriValid)
      {
        AdminServiceUriErrorMessageLiteral.Text = INVALID_ADMIN_SERVICE_URI_ERROR_MESSAGE;
        return;
      }

      if(!m_IsAdminServiceUriSchemeValid)
      {
        AdminServiceUriErrorMessageLiteral.Text = string.Format(INVALID_ADMIN_SERVICE_URI_SCHEME_ERROR_MESSAGE, UseSecureAdminServiceCheckbox.Checked
                                                                                                                  ? Uri.UriSchemeHttps
                                                                                                                  : Uri.UriSchemeHttp);
      }
    }

    /// <summary>
    /// Validates the uri.
    /// </summary>
    /// <param name="p_Uri">The uri.</param>
    /// <param name="p_ExpectedScheme">The expected scheme.</param>
    /// <param name="p_IsUriValid">True if the uri is valid.</param>
    /// <param name="p_IsSchemeValid">True if the uri scheme is valid.</param>
    private void ValidateUri(string p_Uri, string p_ExpectedScheme, out bool p_IsUriValid, out bool p_IsSchemeValid)
    {
      Uri myUriResult = null;

      // The URI must be absolute, so a relative value such as "/AdminService" is rejected.
      p_IsUriValid = Uri.TryCreate(p_Uri, UriKind.Absolute, out myUriResult);
      // The scheme counts as invalid unless the URI parses, so an unparseable URI fails both
      // checks.
      p_IsSchemeValid = false;
      if(p_IsUriValid)
      {
        // The scheme comparison ignores case, so "HTTPS" passes when https is expected.
        p_IsSchemeValid = myUriResult.Scheme.EqualsIgnoreCase(p_ExpectedScheme);
      }
    }
  }
}
