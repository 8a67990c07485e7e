/*
 * Declares a wizard control whose behaviour comes entirely from its abstract base, which it
 * supplies with either default dependencies or ones passed in by the caller.
 */
using Aldevel.CloudPlatformClientBase.Communication;
using Aldevel.Framework;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Applications.States;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  /// <summary>
  /// Represents the "Cloud Organization" step of the Aldevel installation wizard.
  /// </summary>
  public class ConfigureAldevelCloudOrganizationWizard : AbstractAldevelConfigurationWizard
  {
    /// <summary>
    /// Chains to the constructor below with newly created default implementations, so each instance
    /// gets its own new wizard state object.
    /// </summary>
    public ConfigureAldevelCloudOrganizationWizard() : this(
      new SitecoreContextWrapper(),
      new AldevelConfigurationWizardState(),
      new CloudPlatformClientFactory(),
      new AldevelSettings(new SettingsWrapper()),
      new SheerResponseWrapper())
    {
    }

    /// <summary>
    /// Hands every dependency unchanged to the base constructor; callers can pass other
    /// implementations in place of the defaults.
    /// </summary>
    public ConfigureAldevelCloudOrganizationWizard(
      ISitecoreContext p_Context,
      AldevelConfigurationWizardState p_WizardState,
      ICloudPlatformClientFactory p_CloudPlatformClientFactory,
      IAldevelSettings p_AldevelSettings,
      ISheerResponse p_SheerResponse) : base(p_Context, p_WizardState, p_CloudPlatformClientFactory, p_AldevelSettings, p_SheerResponse)
    {
    }
  }
}
