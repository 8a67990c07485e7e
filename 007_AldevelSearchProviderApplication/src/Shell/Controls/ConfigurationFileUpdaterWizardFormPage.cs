using System;
using System.Collections.Generic;
using System.Linq;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration.Resolver;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Applications.Configuration;

using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
    /// <summary>
    /// Defines a basic Sitecore wizard form page that allows the user to update a configuration file.
    /// </summary>
    /// <typeparam name="T">
    /// The type of the object that holds the values used for the update of the configuration file. 
    /// </typeparam>
    public abstract class ConfigurationFileUpdaterWizardFormPage<T>
        : AldevelWizardFormPage where T : class
    {
        private readonly string m_ConfigurationFileName;
        private readonly string m_ExampleConfigurationFileName;
        private readonly string m_AldevelConfigFolderPath;

        /// <summary>
        /// Static lookup of the declaring type, so each instance logs under the generic page type's
        /// logger name.
        /// </summary>
        private readonly ILogger m_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Never null (checked in the constructor); may be empty, in which case only the main file
        /// is updated.
        /// </summary>
        private readonly IEnumerable<ConfigurationFileHandlerFactory<T>> m_OtherConfigurationFileHandlerFactories;

        /// <summary>
        /// Created on every load, after the example-or-standard choice is made, so it always points
        /// at the file chosen for this request.
        /// </summary>
        private IConfigurationFileHandler<T> m_ConfigurationFileHandler;

        // ReSharper disable once InconsistentNaming
        protected Literal ConfigurationFileUpdateErrorLiteral;

        /// <summary>
        /// When overridden in a derived class, obtains a <see cref="IConfigurationFileHandler{T}"/> instance that 
        /// will handle updates of the configuration file linked to the <see cref="ConfigurationFileUpdaterWizardFormPage{T}"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="IConfigurationFileHandler{T}"/> instance that handles updates of the configuration file linked to the
        /// <see cref="ConfigurationFileUpdaterWizardFormPage{T}"/>.
        /// </returns>
        protected abstract IConfigurationFileHandler<T> GetConfigurationFileHandler();

        /// <summary>
        /// When overridden in a derived class, gets an instance of the object containing the values to use for the configuration file update.
        /// </summary>
        /// <returns>
        /// An instance of the object containing the values to use for the configuration file update.
        /// </returns>
        protected abstract T GetUpdateValues();

        /// <summary>
        /// Gets or sets a value indication if we are updating the example or standard configuration file.
        /// </summary>
        /// <value>True if are updating the example configuration file, otherwise false.</value>
        protected bool IsUpdatingExampleConfigurationFile { get; set; }

        /// <summary>
        /// Gets the Sitecore context.
        /// </summary>
        protected ISitecoreContext SitecoreContext { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationFileUpdaterWizardFormPage{T}"/> class with 
        /// no other configuration file handler factories.
        /// </summary>
        /// <param name="p_SitecoreContext">Wraps the Sitecore static API.</param>
        /// <param name="p_ConfigurationFileName">The name of the configuration file to update.</param>
        /// <param name="p_ExampleConfigurationFileName">The name of the example configuration file to update.</param>
        protected ConfigurationFileUpdaterWizardFormPage(
            ISitecoreContext p_SitecoreContext, string p_ConfigurationFileName, string p_ExampleConfigurationFileName)
            : this(
                p_SitecoreContext, p_ConfigurationFileName, p_ExampleConfigurationFileName, Enumerable.Empty<ConfigurationFileHandlerFactory<T>>(),
                new ConfigFolderPathResolver())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationFileUpdaterWizardFormPage{T}"/> class.
        /// </summary>
        /// <param name="p_SitecoreContext">Wraps the Sitecore static API.</param>
        /// <param name="p_ConfigurationFileName">The name of the configuration file to update.</param>
        /// <param name="p_ExampleConfigurationFileName">The name of the example configuration file to update.</param>
        /// <param name="p_OtherConfigurationFileHandlerFactories">The collection of <see cref="ConfigurationFileHandlerFactory{T}"/> 
        /// that allows creating other <see cref="IConfigurationFileHandler{T}"/> for other configuration files that needs to be updated.</param>
        protected ConfigurationFileUpdaterWizardFormPage(
            ISitecoreContext p_SitecoreContext, string p_ConfigurationFileName, string p_ExampleConfigurationFileName,
            IEnumerable<ConfigurationFileHandlerFactory<T>> p_OtherConfigurationFileHandlerFactories)
            : this(
                p_SitecoreContext, p_ConfigurationFileName, p_ExampleConfigurationFileName, p_OtherConfigurationFileHandlerFactories,
                new ConfigFolderPathResolver())
        {
        }

        /// <summary>
        /// Every public constructor funnels here; the folder resolver is injectable only from
        /// inside the assembly.
        /// </summary>
        internal ConfigurationFileUpdaterWizardFormPage(
            ISitecoreContext p_SitecoreContext, string p_ConfigurationFileName, string p_ExampleConfigurationFileName,
            IEnumerable<ConfigurationFileHandlerFactory<T>> p_OtherConfigurationFileHandlerFactories,
            IConfigFolderPathResolver p_ConfigFolderPathResolver)
        {
            Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
            Precondition.NotEmpty(p_ConfigurationFileName, () => p_ConfigurationFileName);
            Precondition.NotEmpty(p_ExampleConfigurationFileName, () => p_ExampleConfigurationFileName);
            Precondition.NotNull(p_OtherConfigurationFileHandlerFactories, () => p_OtherConfigurationFileHandlerFactories);
            Precondition.NotNull(p_ConfigFolderPathResolver, () => p_ConfigFolderPathResolver);

            SitecoreContext = p_SitecoreContext;
            m_ConfigurationFileName = p_ConfigurationFileName;
            m_ExampleConfigurationFileName = p_ExampleConfigurationFileName;
            m_OtherConfigurationFileHandlerFactories = p_OtherConfigurationFileHandlerFactories;
            // The relative folder is resolved once from the standard file name and reused for the
            // example file as well, so both files must live in the same folder.
            m_AldevelConfigFolderPath = p_ConfigFolderPathResolver.GetAldevelConfigFolderRelativePath(m_ConfigurationFileName);
        }

        /// <summary>Raises the <see cref="E:Load"/> event.</summary>
        /// <param name="p_Args">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnLoad(EventArgs p_Args)
        {
            base.OnLoad(p_Args);
            // Must run before the handler is created, because the handler's path depends on
            // whether the example file is being updated.
            SetConfigurationFileToUse();

            m_ConfigurationFileHandler = GetConfigurationFileHandler();

            // Child ids and form values are set only on the first load; on client events the
            // values the user typed must be kept, not overwritten from the file.
            if (!SitecoreContext.ClientPage.IsEvent)
            {
                InitializeChildControlsIds();
                T updateValues = m_ConfigurationFileHandler.ReadConfigurationFile();
                InitializeFormValues(updateValues);
            }

            // Runs on every load, including events, so messages from a previous failed validation
            // are cleared before a new one may show them again.
            HideValidationMessages();
            ConfigurationFileUpdateErrorLiteral.Visible = false;
        }

        /// <summary>
        /// Runs code when the Active Page is changing to the next Wizard page.
        /// </summary>
        /// <returns>
        /// <c>true</c> to allow the page change; otherwise <c>false</c>.
        /// </returns>
        public override bool ActivePageChangingToNextPage()
        {
            m_Logger.TraceEntering("ActivePageChangingToNextPage");

            // Form values are read before validation because validation and the update both use
            // the fields filled here.
            ReadFormValues();
            bool isFormValid = ValidateFormValues();

            // The update runs only when every check passes; returning false, also when the update
            // fails, keeps the wizard on this page.
            if (isFormValid)
            {
                isFormValid = UpdateConfigurationFile();
            }
            else
            {
                DisplayValidationMessages();
            }

            m_Logger.TraceExiting("ActivePageChangingToNextPage");
            return isFormValid;
        }

        /// <summary>
        /// Obtains the name of the configuration file is being updated.
        /// </summary>
        /// <returns>The name of the configuration file is being updated.</returns>
        protected string GetUpdatedConfigurationFileName()
        {
            return GetUpdatedConfigurationFileName(m_ExampleConfigurationFileName, m_ConfigurationFileName);
        }

        /// <summary>
        /// Obtains the name of the configuration file is being updated.
        /// </summary>
        /// <param name="p_ExampleConfigurationFileName">The name of the example configuration file.</param>
        /// <param name="p_ConfigurationFileName">The name of the configuration file.</param>
        /// <returns>The name of the configuration file is being updated.</returns>
        protected string GetUpdatedConfigurationFileName(string p_ExampleConfigurationFileName, string p_ConfigurationFileName)
        {
            if (IsUpdatingExampleConfigurationFile)
            {
                return p_ExampleConfigurationFileName;
            }

            return p_ConfigurationFileName;
        }

        /// <summary>
        /// Obtains the path of the configuration file is being updated.
        /// </summary>
        /// <returns>The path of the configuration file is being updated.</returns>
        protected string GetUpdatedConfigurationFilePath()
        {
            return GetUpdatedConfigurationFilePath(GetUpdatedConfigurationFileName());
        }

        /// <summary>
        /// Obtains the path of the configuration file is being updated.
        /// </summary>
        /// <param name="p_ExampleConfigurationFileName">The name of the example configuration file.</param>
        /// <param name="p_ConfigurationFileName">The name of the configuration file.</param>
        /// <returns>The path of the configuration file is being updated.</returns>
        protected string GetUpdatedConfigurationFilePath(string p_ExampleConfigurationFileName, string p_ConfigurationFileName)
        {
            // Lets a derived page pick between another pair of file names using the same
            // example-or-standard rule.
            return GetUpdatedConfigurationFilePath(GetUpdatedConfigurationFileName(p_ExampleConfigurationFileName, p_ConfigurationFileName));
        }

        /// <summary>
        /// Obtains the path of the configuration file is being updated.
        /// </summary>
        /// <param name="p_ConfigurationFileName">The name of the configuration file.</param>
        /// <returns>The path of the configuration file is being updated.</returns>
        protected string GetUpdatedConfigurationFilePath(string p_ConfigurationFileName)
        {
            // The folder path and file name are joined by plain concatenation, so the resolved
            // folder must end with a separator; for example "App_Config/Include/" with "a.config"
            // gives "App_Config/Include/a.config".
            return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, System.IO.Path.Combine(m_AldevelConfigFolderPath + p_ConfigurationFileName));
        }

        /// <summary>
        /// Initializes the ids of the child user controls of wizard page.
        /// </summary>
        protected virtual void InitializeChildControlsIds()
        {
        }

        /// <summary>
        /// Initializes the wizard page with the previous configuration values.
        /// </summary>
        /// <param name="p_InitialValues">The initial values of the configuration file.</param>
        protected virtual void InitializeFormValues(T p_InitialValues)
        {
        }

        /// <summary>
        /// Obtains an initial form value if it is not null, otherwise a default value.
        /// If the default value is also null, returns an empty string.
        /// </summary>
        /// <param name="p_InitialValues">The values to read.</param>
        /// <param name="p_GetInitialValueDelegate">The delegate to get the initial value.</param>
        /// <param name="p_DefaultValue">The default value used if the value is null.</param>
        /// <returns>The initial form value or default value.</returns>
        protected string GetInitialFormValueOrDefaultWhenNull(T p_InitialValues, Func<T, string> p_GetInitialValueDelegate, string p_DefaultValue)
        {
            // Falls back in order: value from the file, then the default, then an empty string, so
            // the result is never null.
            string formValue = null;

            // A null values object occurs when nothing was read from the file; the default is then
            // used.
            if (p_InitialValues != null && p_GetInitialValueDelegate != null)
            {
                formValue = p_GetInitialValueDelegate(p_InitialValues);
            }

            return formValue ?? p_DefaultValue ?? "";
        }

        /// <summary>
        /// Hides all the validation messages. Called when the page is being loaded.
        /// </summary>
        protected virtual void HideValidationMessages()
        {
        }

        /// <summary>
        /// Reads the values entered in the wizard page form.
        /// </summary>
        protected virtual void ReadFormValues()
        {
        }

        /// <summary>
        /// Validates the form values after the user entered them and 
        /// returns a boolean indicating if the form values are valid or not.
        /// </summary>
        /// <returns> True if the form values entered by the user are valid, otherwise false.</returns>
        protected virtual bool ValidateFormValues()
        {
            return true;
        }

        /// <summary>
        /// Verifies if the form value is not empty.
        /// </summary>
        /// <param name="p_FormValue">The value to validate.</param>
        /// <returns>True if the value is not empty, false otherwise.</returns>
        protected bool IsFormValueNotEmpty(string p_FormValue)
        {
            // Whitespace counts as non-empty here, so callers that need trimming must trim first.
            return !String.IsNullOrEmpty(p_FormValue);
        }

        /// <summary>
        /// Based on the result of the form values validation, displays the 
        /// validation messages describing the invalid form values to the user.
        /// </summary>
        protected virtual void DisplayValidationMessages()
        {
        }

        /// <summary>
        /// Displays an invalid form validation message if the form value is not valid.
        /// </summary>
        /// <param name="p_IsFormValueValid">Boolean indicating if the form value is valid or not.</param>
        /// <param name="p_ValidationMessageLiteral">The literal holding the message describing the form value is not valid.</param>
        protected void DisplayInvalidFormValueMessage(bool p_IsFormValueValid, Literal p_ValidationMessageLiteral)
        {
            // This only ever makes a message visible; hiding is left to HideValidationMessages on
            // load.
            Precondition.NotNull(p_ValidationMessageLiteral, () => p_ValidationMessageLiteral);

            if (!p_IsFormValueValid)
            {
                p_ValidationMessageLiteral.Visible = true;
            }
        }

        /// <summary>
        /// Updates the configuration file using the form values entered by the user through the wizard page.
        /// </summary>
        /// <returns>True if every configuration file was updated, otherwise false.</returns>
        protected virtual bool UpdateConfigurationFile()
        {
            // Any exception is logged and shown to the user, and the wizard stays on this page.
            try
            {
                T updateValues = GetUpdateValues();
                m_ConfigurationFileHandler.UpdateConfigurationFile(updateValues);

                // The factories are given the same example-or-standard choice so all related files
                // are updated in the same mode.
                IEnumerable<IConfigurationFileHandler<T>> configurationFileHandlers =
                    m_OtherConfigurationFileHandlerFactories.Select(factory => factory.CreateFileHandler(IsUpdatingExampleConfigurationFile));

                foreach (IConfigurationFileHandler<T> configurationFileHandler in configurationFileHandlers)
                {
                    // Handlers are created lazily during enumeration; a failure in one stops the
                    // others from being updated.
                    configurationFileHandler.UpdateConfigurationFile(updateValues);
                }
                return true;
            }
            catch (Exception exception)
            {
                m_Logger.Error(GetConfigurationFileUpdateErrorMessage(), exception);
                ConfigurationFileUpdateErrorLiteral.Visible = true;
                return false;
            }
        }

        /// <summary>
        /// Gets the error message to log when an exception is caught when trying to update the configuration file.
        /// </summary>
        /// <returns>The error message to log when an exception is caught when trying to update the configuration file.</returns>
        protected virtual string GetConfigurationFileUpdateErrorMessage()
        {
            return "An error occurred while trying to update the configuration file.";
        }

        /// <summary>
        /// Sets the configuration file to use based on the selected configuration path.
        /// </summary>
        private void SetConfigurationFileToUse()
        {
            // While installing, or when the standard file does not exist yet, the example file is
            // updated instead.
            IsUpdatingExampleConfigurationFile = IsInstalling ||
                !System.IO.File.Exists(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, m_AldevelConfigFolderPath, m_ConfigurationFileName));
        }
    }
}
