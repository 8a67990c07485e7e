/*
 * Wizard page that edits the FarmName setting in a configuration file through the template methods
 * of ConfigurationFileUpdaterWizardFormPage. The edited value flows through m_FarmName:
 * ReadFormValues trims and stores it, ValidateFormValues records whether it is non-empty,
 * DisplayValidationMessages uses that flag, and GetUpdateValues wraps the same string for writing.
 * These methods therefore rely on ReadFormValues having run first.
 */
using System;
using Aldevel.Framework;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Applications.Configuration;
using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.XmlControls;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  public class ConfigureFarmNameWizardFormPage : ConfigurationFileUpdaterWizardFormPage<FarmNameConfigurationValue>
  {
    #region Fields & properties

    private const string STEP_DESCRIPTION_TEXT = "This step will configure the {0} file by updating the values of the FarmName setting.";
    private string m_FarmName;
    private bool m_IsFarmNameValid;

    // ReSharper disable InconsistentNaming
    protected Literal StepDescriptionLiteral;
    protected Edit FarmNameEdit;
    protected Literal EnterFarmNameMessageLiteral;
    // ReSharper restore InconsistentNaming
    #endregion

    public ConfigureFarmNameWizardFormPage()
      : this(new SitecoreContextWrapper(), "Aldevel.SearchProvider.Custom.config", "Aldevel.SearchProvider.Custom.config.example")
    {
    }

    public ConfigureFarmNameWizardFormPage(ISitecoreContext p_SitecoreContext, string p_ConfigurationFileName, string p_ExampleConfigurationFileName) : base(p_SitecoreContext, p_ConfigurationFileName, p_ExampleConfigurationFileName)
    {
    }

    #region Protected methods

    /// <inheritdoc />
    protected override IConfigurationFileHandler<FarmNameConfigurationValue> GetConfigurationFileHandler()
    {
      // A new handler is created on each call, pointed at the path of the file being updated.
      return new FarmNameConfigurationHandler(GetUpdatedConfigurationFilePath(), new SitecoreFeaturesResolver());
    }

    /// <inheritdoc />
    protected override void InitializeChildControlsIds()
    {
      StepDescriptionLiteral.ID = ID + "_FarmNameStepDescriptionLiteral";
    }

    protected override void InitializeFormValues(FarmNameConfigurationValue p_InitialValues)
    {
      StepDescriptionLiteral.Text = String.Format(STEP_DESCRIPTION_TEXT, GetUpdatedConfigurationFileName());
      // Sitecore's InstanceName is passed as the default value for the field, alongside the
      // initial values read from the file.
      FarmNameEdit.Value = GetInitialFormValueOrDefaultWhenNull(p_InitialValues, initialValues => initialValues.FarmName, Sitecore.Configuration.Settings.InstanceName);
    }

    protected override void HideValidationMessages()
    {
      EnterFarmNameMessageLiteral.Visible = false;
    }

    protected override void ReadFormValues()
    {
      // Surrounding spaces are removed, so a value made only of spaces reaches validation as an
      // empty string.
      m_FarmName = FarmNameEdit.Value.Trim();
    }

    protected override bool ValidateFormValues()
    {
      m_IsFarmNameValid = IsFormValueNotEmpty(m_FarmName);

      return m_IsFarmNameValid;
    }

    protected override void DisplayValidationMessages()
    {
      DisplayInvalidFormValueMessage(m_IsFarmNameValid, EnterFarmNameMessageLiteral);
    }

    protected override FarmNameConfigurationValue GetUpdateValues()
    {
      return new FarmNameConfigurationValue { FarmName = m_FarmName };
    }

    protected override string GetConfigurationFileUpdateErrorMessage()
    {
      return "An error occurred while trying to update the Farm Name configuration.";
    }
    #endregion
  }
}
