using System;

using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Applications.Configuration;

using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
    /// <summary>
    /// Defines the Sitecore wizard form page that is used to configure the Sitecore credentials in the Aldevel custom configuration file.
    /// </summary>
    public class ConfigureSitecoreCredentialsWizardFormPage
        : ConfigurationFileUpdaterWizardFormPage<SitecoreCredentialsConfigurationValues>
    {
        private const string STEP_DESCRIPTION_TEXT =
            "This step will configure the {0} file by updating the values of the SitecoreUsername and SitecorePassword settings.";

        private string m_SitecoreUsername;
        private string m_SitecorePassword;

        private bool m_IsSitecoreUsernameValid;
        private bool m_IsSitecorePasswordValid;
        private readonly AuthenticationManagerWrapper m_AuthenticationManagerWrapper;

        /// <summary>
        /// Gets the literal that displays the description of what this wizard page is used for.
        /// </summary>
        /// <value>
        /// The literal that displays the description of what this wizard page is used for.
        /// </value>
        protected Literal StepDescriptionLiteral;

        /// <summary>
        /// Gets the edit box in which the user can enter the Sitecore username.
        /// </summary>
        /// <value>The edit box in which the user can enter the Sitecore username.</value>
        protected Edit SitecoreUsernameEdit;

        /// <summary>
        /// Gets the edit box in which the user can enter the Sitecore password.
        /// </summary>
        /// <value>The edit box in which the user can enter the Sitecore password.</value>
        protected Edit SitecorePasswordEdit;

        /// <summary>
        /// Gets the literal displaying the error message telling the user he needs to enter a non-empty Sitecore username.
        /// </summary>
        /// <value>
        /// The literal displaying the error message telling the user that he needs to enter a non-empty Sitecore username.
        /// </value>
        protected Literal EnterSitecoreUsernameMessageLiteral;

        /// <summary>
        /// Gets the literal displaying the error message telling the user he needs to enter a non-empty Sitecore password.
        /// </summary>
        /// <value>
        /// The literal displaying the error message telling the user that he needs to enter a non-empty Sitecore password.
        /// </value>
        protected Literal EnterSitecorePasswordMessageLiteral;

        /// <summary>
        /// Gets the literal displaying the error message telling the user that the entered Sitecore credentials are invalid.
        /// </summary>
        /// <value>
        /// The literal displaying the error message telling the user that the entered Sitecore credentials are invalid.
        /// </value>
        protected Literal InvalidSitecoreCredentialsMessageLiteral;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigureSitecoreCredentialsWizardFormPage"/> class.
        /// </summary>
        /// <param name="p_SitecoreContext">Wraps the Sitecore static API.</param>
        /// <param name="p_AuthenticationManager">Wraps the Sitecore authentication manager API.</param>
        /// <param name="p_ConfigurationFileName">The name of the configuration file to update.</param>
        /// <param name="p_ExampleConfigurationFileName">The name of the example configuration file to update.</param>
        public ConfigureSitecoreCredentialsWizardFormPage(
            ISitecoreContext p_SitecoreContext, AuthenticationManagerWrapper p_AuthenticationManager, string p_ConfigurationFileName,
            string p_ExampleConfigurationFileName)
            : base(p_SitecoreContext, p_ConfigurationFileName, p_ExampleConfigurationFileName)
        {
            m_AuthenticationManagerWrapper = p_AuthenticationManager;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigureSitecoreCredentialsWizardFormPage"/> class with
        /// default values and required dependencies.
        /// </summary>
        public ConfigureSitecoreCredentialsWizardFormPage()
            : this(new SitecoreContextWrapper(), new AuthenticationManagerWrapper(), "Aldevel.SearchProvider.Custom.config", "Aldevel.SearchProvider.Custom.config.example")
        {
        }

        /// <summary>
        /// Obtains the <see cref="IConfigurationFileHandler{T}"/> instance that handles updates of the Sitecore credentials configuration file.
        /// </summary>
        /// <returns>
        /// A <see cref="IConfigurationFileHandler{T}"/> instance that handles updates of the configuration file linked to the
        /// <see cref="ConfigurationFileUpdaterWizardFormPage{T}"/>.
        /// </returns>
        protected override IConfigurationFileHandler<SitecoreCredentialsConfigurationValues> GetConfigurationFileHandler()
        {
            return new SitecoreCredentialsConfigurationHandler(GetUpdatedConfigurationFilePath());
        }

        /// <summary>
        /// Initializes the ids of the child user controls of wizard page.
        /// </summary>
        protected override void InitializeChildControlsIds()
        {
            // The id is made unique per page by prefixing the page id, so it stays stable across
            // client events.
            StepDescriptionLiteral.ID = ID + "_SitecoreCredentialsStepDescriptionLiteral";
        }

        /// <summary>
        /// Initializes the wizard page with the previous configuration values.
        /// </summary>
        /// <param name="p_InitialValues">The initial values of the configuration file.</param>
        protected override void InitializeFormValues(SitecoreCredentialsConfigurationValues p_InitialValues)
        {
            const string DEFAULT_SITECORE_USERNAME = "sitecore\\admin";

            StepDescriptionLiteral.Text = String.Format(
                STEP_DESCRIPTION_TEXT, GetUpdatedConfigurationFileName());

            // Uses the username read from the file when present, otherwise the default admin
            // account.
            SitecoreUsernameEdit.Value = GetInitialFormValueOrDefaultWhenNull(p_InitialValues, initialValues => initialValues.SitecoreUsername, DEFAULT_SITECORE_USERNAME);
            // The password is never shown back; the user must always enter it again.
            SitecorePasswordEdit.Value = "";
        }

        /// <summary>
        /// Hides all the validation messages. Called when the page is being loaded.
        /// </summary>
        protected override void HideValidationMessages()
        {
            EnterSitecoreUsernameMessageLiteral.Visible = false;
            EnterSitecorePasswordMessageLiteral.Visible = false;
            InvalidSitecoreCredentialsMessageLiteral.Visible = false;
        }

        /// <summary>
        /// Reads the values entered in the wizard page form.
        /// </summary>
        protected override void ReadFormValues()
        {
            // The username is trimmed, so spaces alone fail the not-empty check; the password is
            // kept exactly as typed.
            m_SitecoreUsername = SitecoreUsernameEdit.Value.Trim();
            m_SitecorePassword = SitecorePasswordEdit.Value;
        }

        /// <summary>
        /// Validates the form values after the user entered them and 
        /// returns a boolean indicating if the form values are valid or not.
        /// </summary>
        /// <returns> True if the form values entered by the user are valid, otherwise false.</returns>
        protected override bool ValidateFormValues()
        {
            m_IsSitecoreUsernameValid = IsFormValueNotEmpty(m_SitecoreUsername);
            m_IsSitecorePasswordValid = IsFormValueNotEmpty(m_SitecorePassword);

            // Short-circuits so the credentials are only checked against the authentication
            // manager when both fields are filled.
            return m_IsSitecoreUsernameValid && m_IsSitecorePasswordValid && m_AuthenticationManagerWrapper.ValidateCredentials(m_SitecoreUsername, m_SitecorePassword);
        }

        /// <summary>
        /// Based on the result of the form values validation, displays the 
        /// validation messages describing the invalid form values to the user.
        /// </summary>
        protected override void DisplayValidationMessages()
        {
            DisplayInvalidFormValueMessage(m_IsSitecoreUsernameValid, EnterSitecoreUsernameMessageLiteral);
            DisplayInvalidFormValueMessage(m_IsSitecorePasswordValid, EnterSitecorePasswordMessageLiteral);
            // The credentials message is only considered when both fields are filled, so an empty
            // field shows just its own message.
            if (m_IsSitecoreUsernameValid && m_IsSitecorePasswordValid)
            {
                // Calls the authentication manager a second time, since the result of the first
                // check was not stored.
                DisplayInvalidFormValueMessage(
                    m_AuthenticationManagerWrapper.ValidateCredentials(m_SitecoreUsername, m_SitecorePassword), InvalidSitecoreCredentialsMessageLiteral);
            }
        }

        /// <summary>
        /// Gets the values entered by the user to use for the configuration file update.
        /// </summary>
        protected override SitecoreCredentialsConfigurationValues GetUpdateValues()
        {
            return new SitecoreCredentialsConfigurationValues
            {
                SitecoreUsername = m_SitecoreUsername,
                SitecorePassword = m_SitecorePassword
            };
        }

        /// <summary>
        /// Gets the error message to log when an exception is caught when trying to update the configuration file.
        /// </summary>
        /// <returns>The error message to log when an exception is caught when trying to update the configuration file.</returns>
        protected override string GetConfigurationFileUpdateErrorMessage()
        {
            return "An error occurred while trying to update the Sitecore credentials configuration.";
        }
    }
}
