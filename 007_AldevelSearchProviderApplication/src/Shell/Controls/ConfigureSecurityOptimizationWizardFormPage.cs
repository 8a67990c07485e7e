/*
 * Provides the wizard step that turns secure indexing on or off in the custom search provider
 * configuration file. A SecurityConfigurationHandler writes the <securityConfiguration> node. The
 * single checkbox is read into m_IsSecurityPermissionEnabled, and GetUpdateValues then passes that
 * value on as IsSecureIndexingEnabled.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Applications.Configuration;
using Aldevel.SearchProvider.Applications.Features;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
    public class ConfigureSecurityOptimizationWizardFormPage : ConfigurationFileUpdaterWizardFormPage<SecurityConfigurationValues>
    {
        private const string STEP_DESCRIPTION_TEXT = "This step will configure the {0} file by updating the <securityConfiguration> node.";

        protected Checkbox WithoutSecurityPermissionsCheckbox;
        protected Literal StepDescriptionLiteral;

        private bool m_IsSecurityPermissionEnabled;

        public ConfigureSecurityOptimizationWizardFormPage() :
            this(new SitecoreContextWrapper(), "Aldevel.SearchProvider.Custom.config", "Aldevel.SearchProvider.Custom.config.example", Enumerable.Empty<ConfigurationFileHandlerFactory<SecurityConfigurationValues>>(), new SearchProviderEnabledValidator())
        { }
        
        
        public ConfigureSecurityOptimizationWizardFormPage(ISitecoreContext p_SitecoreContext, string p_ConfigurationFileName, string p_ExampleConfigurationFileName, IEnumerable<ConfigurationFileHandlerFactory<SecurityConfigurationValues>> p_OtherConfigurationFileHandlerFactories, IInstalledFeatureValidator p_SearchProviderEnabledValidator) :
            base(p_SitecoreContext, p_ConfigurationFileName, p_ExampleConfigurationFileName, p_OtherConfigurationFileHandlerFactories)
        {
            Precondition.NotNull(p_SearchProviderEnabledValidator, () => p_SearchProviderEnabledValidator);
            FeatureValidator = p_SearchProviderEnabledValidator;
        }

        protected override IConfigurationFileHandler<SecurityConfigurationValues> GetConfigurationFileHandler()
        {
            // Creates a new handler on each call, for the path of the file being updated.
            return new SecurityConfigurationHandler(GetUpdatedConfigurationFilePath(), new SitecoreFeaturesResolver());
        }

        protected override void InitializeChildControlsIds()
        {
            StepDescriptionLiteral.ID = ID + "_SecurityConfigurationStepDescriptionLiteral";
        }

        protected override void InitializeFormValues(SecurityConfigurationValues p_InitialValues)
        {
            // Only the description is set here; the checkbox is not initialised from
            // p_InitialValues.
            StepDescriptionLiteral.Text = string.Format(STEP_DESCRIPTION_TEXT, GetUpdatedConfigurationFileName());
        }

        protected override void ReadFormValues()
        {
            // The checkbox asks for indexing without permissions, so its value is inverted.
            // Checked gives IsSecureIndexingEnabled false, and unchecked gives true.
            m_IsSecurityPermissionEnabled = !WithoutSecurityPermissionsCheckbox.Checked;
        }

        protected override SecurityConfigurationValues GetUpdateValues()
        {
            return new SecurityConfigurationValues { IsSecureIndexingEnabled = m_IsSecurityPermissionEnabled };
        }

        protected override string GetConfigurationFileUpdateErrorMessage()
        {
            return "An error occurred while configuring the security permissions nodes.";
        }
    }
}
