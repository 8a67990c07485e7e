/*
 * Marks PostInstallationWizardState obsolete; it adds nothing to AldevelConfigurationWizardState.
 */
namespace Aldevel.SearchProvider.Applications.States
{
    [System.Obsolete("Use \"AldevelConfigurationWizardState\" instead.")]
    public class PostInstallationWizardState : AldevelConfigurationWizardState
    {
    }
}
