using System;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Applications.Configuration;
using Aldevel.SearchProvider.Applications.Features;
using Aldevel.SearchProviderBase.TopResults;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  /// <summary>
  /// The configure top result repository item wizard form page.
  /// </summary>
  public class ConfigureTopResultRepositoryItemWizardFormPage : ConfigurationFileUpdaterWizardFormPage<TopResultRepositoryItemConfigurationValues>
  {
    /// <summary>
    /// The step description text.
    /// </summary>
    private const string STEP_DESCRIPTION_TEXT = "This step will configure the {0} file by updating the value of the Aldevel.TopResults.FolderPath setting.";

    /// <summary>
    /// The top results manager.
    /// </summary>
    private readonly ITopResultsManager m_TopResultsManager;

    /// <summary>
    /// The value for the path field.
    /// </summary>
    private string m_Path;

    /// <summary>
    /// True if the path field has a valid value.
    /// </summary>
    private bool m_PathIsValid;

    /// <summary>
    /// The enter path message literal.
    /// </summary>
    protected Literal EnterPathMessageLiteral;

    /// <summary>
    /// The path edit.
    /// </summary>
    protected Edit PathEdit;

    /// <summary>
    /// The step description literal.
    /// </summary>
    protected Literal StepDescriptionLiteral;

    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigureTopResultRepositoryItemWizardFormPage"/> class.
    /// </summary>
    public ConfigureTopResultRepositoryItemWizardFormPage()
      : this(new SitecoreContextWrapper(), "Aldevel.SearchProvider.Custom.config", "Aldevel.SearchProvider.Custom.config.example", 
             new SearchProviderEnabledValidator(), new TopResultsManager(new SitecoreFactoryWrapper()))
    {}

    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigureTopResultRepositoryItemWizardFormPage"/> class.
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
    /// <param name="p_TopResultsManager">
    /// The top results manager.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// Raised when an argument was null.
    /// </exception>
    public ConfigureTopResultRepositoryItemWizardFormPage(ISitecoreContext p_SitecoreContext, string p_ConfigurationFileName, 
                                                          string p_ExampleConfigurationFileName, IInstalledFeatureValidator p_SearchProviderEnabledValidator, ITopResultsManager p_TopResultsManager)
      : base(p_SitecoreContext, p_ConfigurationFileName, p_ExampleConfigurationFileName)
    {
      // Both dependencies are checked before anything is stored, so a null argument fails
      // construction instead of surfacing later when the page is validated or advanced.
      Precondition.NotNull(p_SearchProviderEnabledValidator, () => p_SearchProviderEnabledValidator);
      Precondition.NotNull(p_TopResultsManager, () => p_TopResultsManager);
      FeatureValidator = p_SearchProviderEnabledValidator;
      m_TopResultsManager = p_TopResultsManager;
    }

    /// <inheritdoc/>
    protected override IConfigurationFileHandler<TopResultRepositoryItemConfigurationValues> GetConfigurationFileHandler()
    {
      // The handler is built per call from the updated configuration file path, so it always
      // targets the file name given to the constructor.
      return new TopResultRepositoryItemConfigurationHandler(GetUpdatedConfigurationFilePath(), new SitecoreFeaturesResolver());
    }

    /// <inheritdoc/>
    protected override void InitializeChildControlsIds()
    {
      // The step description literal gets an ID prefixed with this page's ID, so it stays distinct
      // from the same-named literal on the other configuration pages.
      StepDescriptionLiteral.ID = ID + "_TopResultStepDescriptionLiteral";
    }

    /// <inheritdoc/>
    protected override void InitializeFormValues(TopResultRepositoryItemConfigurationValues p_InitialValues)
    {
      // The description names the file that will be updated, so it follows the configured file
      // name rather than a fixed string.
      StepDescriptionLiteral.Text = string.Format(STEP_DESCRIPTION_TEXT, GetUpdatedConfigurationFileName());
      // When no initial values exist, the path field falls back to the default Top Results folder
      // path.
      PathEdit.Value = GetInitialFormValueOrDefaultWhenNull(p_InitialValues, initialValues => initialValues.Path, "/sitecore/system/Modules/Aldevel/Top Results");
    }

    /// <inheritdoc/>
    public override bool ActivePageChangingToNextPage()
    {
      // The repository item is only created once the base page has accepted the step, so a
      // rejected or failed step never creates the item.
      bool moveToNextPage = base.ActivePageChangingToNextPage();
      if(moveToNextPage)
      {
        // This uses the trimmed path read during the base step, which is the same value written to
        // the settings file.
        m_TopResultsManager.CreateTopResultRepositoryItem(m_Path);
      }

      return moveToNextPage;
    }

    /// <inheritdoc/>
    protected override void HideValidationMessages()
    {
      EnterPathMessageLiteral.Visible = false;
    }

    /// <inheritdoc/>
    protected override void ReadFormValues()
    {
      // Surrounding whitespace is removed, so a path of only spaces reads as empty and fails
      // validation.
      m_Path = PathEdit.Value.Trim();
    }

    /// <inheritdoc/>
    protected override bool ValidateFormValues()
    {
      // The validity flag is kept in a field because the validation message is shown in a later
      // step.
      m_PathIsValid = IsFormValueNotEmpty(m_Path);
      return m_PathIsValid;
    }

    /// <inheritdoc/>
    protected override void DisplayValidationMessages()
    {
      DisplayInvalidFormValueMessage(m_PathIsValid, EnterPathMessageLiteral);
    }

    /// <inheritdoc/>
    protected override TopResultRepositoryItemConfigurationValues GetUpdateValues()
    {
      return new TopResultRepositoryItemConfigurationValues{Path = m_Path};
    }

    /// <inheritdoc/>
    protected override string GetConfigurationFileUpdateErrorMessage()
    {
      return "An error occurred while trying to update the top results folder configuration.";
    }
  }
}
