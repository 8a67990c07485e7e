/*
 * Provides the wizard step that chooses between no body indexing and rich body indexing. It writes
 * the choice into the custom search provider configuration file through a
 * BodyIndexingConfigurationHandler, and fills in the hooks of its file-updating base page.
 * Initialisation selects Rich and shows the matching panel. ReadFormValues turns the checked radio
 * button into m_BodyIndexingType, validation records whether any button is checked for the later
 * message display, and GetUpdateValues hands the stored type to the handler. Clicking either radio
 * button refreshes which detail panels are visible.
 */
using System;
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
    public class ConfigureBodyIndexingWizardFormPage : ConfigurationFileUpdaterWizardFormPage<BodyIndexingConfigurationValues>
    {
        private const string STEP_DESCRIPTION_TEXT = "This step will configure the {0} file by updating the aldevelPostItemProcessingPipeline processor.";
        protected Border BodyIndexingPanel;
        protected Radiobutton NoBodyIndexingRadioButton;
        protected Border NoBodyIndexingAdditionalDetailsPanel;
        protected Radiobutton RichBodyIndexingRadioButton;
        protected Border RichBodyIndexingAdditionalDetailsPanel;
        protected Literal SelectABodyIndexingTypeMessageLiteral;
        protected Literal StepDescriptionLiteral;

        private BodyIndexingConfigurationType m_BodyIndexingType;
        private bool m_IsRadioButtonSelectionValid;

        /// <summary>
        /// Targets Aldevel.SearchProvider.Custom.config, paired with its .example name, and passes
        /// no further handler factories.
        /// </summary>
        public ConfigureBodyIndexingWizardFormPage() :
            this(new SitecoreContextWrapper(), "Aldevel.SearchProvider.Custom.config", "Aldevel.SearchProvider.Custom.config.example", Enumerable.Empty<ConfigurationFileHandlerFactory<BodyIndexingConfigurationValues>>(), new SearchProviderEnabledValidator())
        { }


        public ConfigureBodyIndexingWizardFormPage(ISitecoreContext p_SitecoreContext, string p_ConfigurationFileName, string p_ExampleConfigurationFileName, IEnumerable<ConfigurationFileHandlerFactory<BodyIndexingConfigurationValues>> p_OtherConfigurationFileHandlerFactories, IInstalledFeatureValidator p_SearchProviderEnabledValidator) :
            base(p_SitecoreContext, p_ConfigurationFileName, p_ExampleConfigurationFileName, p_OtherConfigurationFileHandlerFactories)
        {
            Precondition.NotNull(p_SearchProviderEnabledValidator, () => p_SearchProviderEnabledValidator);
            FeatureValidator = p_SearchProviderEnabledValidator;
        }

        protected override void OnLoad(EventArgs p_Args)
        {
            // Both buttons share one handler, so panel visibility follows whichever button is
            // checked after a click.
            NoBodyIndexingRadioButton.OnClick += (sender, eventArgs) => DisplayBodyIndexingPanel();
            RichBodyIndexingRadioButton.OnClick += (sender, eventArgs) => DisplayBodyIndexingPanel();

            base.OnLoad(p_Args);
        }

        protected override IConfigurationFileHandler<BodyIndexingConfigurationValues> GetConfigurationFileHandler()
        {
            // Creates a new handler on each call, for the path of the file being updated.
            return new BodyIndexingConfigurationHandler(GetUpdatedConfigurationFilePath(), new SitecoreFeaturesResolver());
        }

        protected override void InitializeChildControlsIds()
        {
            StepDescriptionLiteral.ID = ID + "_BodyIndexingStepDescriptionLiteral";
        }

        protected override void InitializeFormValues(BodyIndexingConfigurationValues p_InitialValues)
        {
            // p_InitialValues is not read here, so the page always starts with Rich selected and
            // its details shown.
            StepDescriptionLiteral.Text = string.Format(STEP_DESCRIPTION_TEXT, GetUpdatedConfigurationFileName());

            RichBodyIndexingRadioButton.Checked = true;
            DisplayBodyIndexingPanel();
        }

        protected override void HideValidationMessages()
        {
            SelectABodyIndexingTypeMessageLiteral.Visible = false;
        }

        protected override void ReadFormValues()
        {
            // When neither button is checked, m_BodyIndexingType keeps its earlier value, and
            // ValidateFormValues reports that case.
            if (NoBodyIndexingRadioButton.Checked)
            {
                m_BodyIndexingType = BodyIndexingConfigurationType.None;
            }
            else if (RichBodyIndexingRadioButton.Checked)
            {
                m_BodyIndexingType = BodyIndexingConfigurationType.Rich;
            }
        }

        protected override bool ValidateFormValues()
        {
            // Stored so that DisplayValidationMessages can show the selection message without
            // reading the buttons again.
            m_IsRadioButtonSelectionValid = IsAnyBodyIndexingTypeRadioButtonChecked();
            return IsAnyBodyIndexingTypeRadioButtonChecked();
        }

        protected override void DisplayValidationMessages()
        {
            DisplayInvalidFormValueMessage(m_IsRadioButtonSelectionValid, SelectABodyIndexingTypeMessageLiteral);
        }

        protected override BodyIndexingConfigurationValues GetUpdateValues()
        {
            return new BodyIndexingConfigurationValues { BodyIndexingType = m_BodyIndexingType };
        }

        protected override string GetConfigurationFileUpdateErrorMessage()
        {
            return "An error occurred while trying to update the body indexing configuration.";
        }

        private void DisplayBodyIndexingPanel()
        {
            // The outer panel shows once any type is chosen, and each details panel follows its
            // own button.
            BodyIndexingPanel.Visible = IsAnyBodyIndexingTypeRadioButtonChecked();
            NoBodyIndexingAdditionalDetailsPanel.Visible = NoBodyIndexingRadioButton.Checked;
            RichBodyIndexingAdditionalDetailsPanel.Visible = RichBodyIndexingRadioButton.Checked;
        }

        private bool IsAnyBodyIndexingTypeRadioButtonChecked()
        {
            return NoBodyIndexingRadioButton.Checked || RichBodyIndexingRadioButton.Checked;
        }
    }
}
