/*
 * Runs a Sitecore Sheer UI wizard that holds the setup state for a cloud platform connection and
 * shows only the pages whose category fits the chosen installation type. On load it points an
 * optional admin link at the platform's admin UI. On reaching the last page of a cloud install, it
 * starts organization provisioning unless provisioning has already finished or is running. The
 * link and the provisioning client both use a configuration built from the state's organization id
 * and access token plus the endpoint from settings. The outcome of the provisioning call is shown
 * by toggling two sections and refreshing each through the injected Sheer response.
 */
using System.Reflection;
using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClientBase.CloudObjects;
using Aldevel.CloudPlatformClientBase.Communication;
using Aldevel.Framework;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Applications.States;
using Aldevel.SearchProvider.Applications.Utils;
using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.XmlControls;
using System;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  public class AbstractAldevelConfigurationWizard : AbstractAldevelStatefulWizardForm<AldevelConfigurationWizardState>
  {
    #region Fields

    private readonly ICloudPlatformClientFactory m_CloudPlatformClientFactory;
    private readonly IAldevelSettings m_AldevelSettings;
    private readonly ISheerResponse m_SheerResponse;
    /// <summary>
    /// The logger is keyed to the declaring type, found through reflection at type initialization.
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    // ReSharper disable InconsistentNaming
    protected Border OrganizationProvisioningSection;
    protected Border OrganizationProvisioningErrorSection;
    protected Literal OrganizationProvisioningErrorMessage;

    protected GenericControl OpenAldevelCloudAdminUI;
    // ReSharper restore InconsistentNaming
    #endregion

    public AbstractAldevelConfigurationWizard()
        : this(
            new SitecoreContextWrapper(),
            new AldevelConfigurationWizardState(),
            new CloudPlatformClientFactory(),
            new AldevelSettings(new SettingsWrapper()),
            new SheerResponseWrapper())
    {

    }

    /// <summary>
    /// Takes every collaborator as a parameter so substitutes can be passed in; the parameterless
    /// constructor supplies the concrete wrappers and a fresh state.
    /// </summary>
    public AbstractAldevelConfigurationWizard(ISitecoreContext p_Context, AldevelConfigurationWizardState p_WizardState, ICloudPlatformClientFactory p_CloudPlatformClientFactory, IAldevelSettings p_AldevelSettings, ISheerResponse p_SheerResponse)
      : base(p_Context, p_WizardState)
    {
      m_CloudPlatformClientFactory = p_CloudPlatformClientFactory;
      m_AldevelSettings = p_AldevelSettings;
      m_SheerResponse = p_SheerResponse;
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      // The link control exists only when the page markup declares it; its href is sent to the
      // client as an attribute set on the element's ID.
      if (OpenAldevelCloudAdminUI != null)
      {
        var cloudPlatformUrlResolver = new CloudPlatformUrlResolver();
        string href = cloudPlatformUrlResolver.GetAdminUiUrl(GetCloudPlatformConfiguration());

        m_SheerResponse.SetAttribute(OpenAldevelCloudAdminUI.ID, "href", href);
      }
    }

    protected override void ActivePageChanged(string p_CurrentPageId, string p_PreviousPageId)
    {
      base.ActivePageChanged(p_CurrentPageId, p_PreviousPageId);
      // Entering the last page triggers the provisioning check, while moving to any other page
      // disables the Cancel button.
      if (IsLastPage(p_CurrentPageId))
      {
        CheckOrganizationProvisioning();
      }
      else
      {
        CancelButton.Disabled = true;
      }
    }

    /// <inheritdoc />
    protected override bool ShouldDisplayPage(AldevelWizardFormPage p_AldevelWizardFormPage)
    {
      // A null page is always shown; any other page must pass both the category check and the base
      // class rules.
      return p_AldevelWizardFormPage == null || (PageCategoryMatchesInstallationType(p_AldevelWizardFormPage) && base.ShouldDisplayPage(p_AldevelWizardFormPage));
    }

    private void CheckOrganizationProvisioning()
    {
      if (CurrentState.IsCloudInstall)
      {
        ICloudPlatformClient cloudPlatformClient = m_CloudPlatformClientFactory.GetCloudPlatformClient(GetCloudPlatformConfiguration());
        OrganizationStatus organizationStatus = cloudPlatformClient.GetOrganizationStatus();

        // Provisioning starts only when both flags are false; if initial provisioning is done or
        // one is ongoing, returning to the last page does nothing.
        if (!organizationStatus.ProvisioningStatus.InitialProvisioningDone && !organizationStatus.ProvisioningStatus.Ongoing)
        {
          StartOrganizationProvisioning(cloudPlatformClient);
        }
      }
    }

    private void StartOrganizationProvisioning(ICloudPlatformClient p_CloudPlatformClient)
    {
      m_SheerResponse.Refresh(OrganizationProvisioningSection);
      try
      {
        p_CloudPlatformClient.StartOrganizationProvisioning();
        SetVisibility(OrganizationProvisioningSection, true);
        SetVisibility(OrganizationProvisioningErrorSection, false);
      }
      catch (Exception e)
      {
        // The exception message is shown to the user in the error section, and the progress
        // section is hidden so only one of the two is visible.
        s_Logger.Error("An error occurred while triggering the organization provisioning.", e);
        OrganizationProvisioningErrorMessage.Text = e.Message;
        SetVisibility(OrganizationProvisioningErrorSection, true);
        SetVisibility(OrganizationProvisioningSection, false);
      }
    }

    private CloudPlatformConfiguration GetCloudPlatformConfiguration()
    {
      // Built anew on each call, so it always reflects the state's current organization id and
      // access token.
      var cloudPlatformConfiguration = new CloudPlatformConfiguration { OrganizationId = CurrentState.OrganizationId, CloudPlatformUri = m_AldevelSettings.CloudPlatformEndpointUri };
      cloudPlatformConfiguration.SetUnencryptedApiKey(CurrentState.AccessToken);
      return cloudPlatformConfiguration;
    }

    private void SetVisibility(Sitecore.Web.UI.HtmlControls.Control p_Control, bool p_Visible)
    {
      p_Control.Visible = p_Visible;
      // Refreshes the control that changed, so both sections are redrawn after
      // the two calls made together.
      m_SheerResponse.Refresh(p_Control);
    }

    private bool PageCategoryMatchesInstallationType(AldevelWizardFormPage p_AldevelWizardFormPage)
    {
      // A page with no category is shown for every installation type; otherwise the category must
      // equal the installation type ignoring case.
      return String.IsNullOrEmpty(p_AldevelWizardFormPage.PageCategory) || p_AldevelWizardFormPage.PageCategory.EqualsIgnoreCase(CurrentState.InstallationType);
    }
  }
}
