/*
 * Routes the two license-information buttons to their own click handlers: one for getting a
 * license and one for upgrading to the enterprise version. The parameterless constructor builds
 * the default URL-opening handlers, and the other constructor accepts injected handlers. Both
 * injected handlers must be non-null.
 */
using Aldevel.Framework.CNL;

namespace Aldevel.SearchProvider.Applications.Shell.Controls.Buttons
{
  public class LicenseInformationButtonsClickHandler : ILicenseInformationButtonsClickHandler
  {
    private readonly IButtonClickHandler m_GetLicenseButtonClickHandler;
    private readonly IButtonClickHandler m_UpgradeToEnterpriseVersionButtonClickHandler;

    public LicenseInformationButtonsClickHandler() : this(new GetLicenseButtonClickHandler(), new UpgradeToEnterpriseVersionButtonClickHandler())
    {
    }

    public LicenseInformationButtonsClickHandler(IButtonClickHandler p_GetLicenseButtonClickHandler, IButtonClickHandler p_UpgradeToEnterpriseVersionButtonClickHandler)
    {
      Precondition.NotNull(p_GetLicenseButtonClickHandler, () => () => p_GetLicenseButtonClickHandler);
      Precondition.NotNull(p_UpgradeToEnterpriseVersionButtonClickHandler, () => () => p_UpgradeToEnterpriseVersionButtonClickHandler);

      m_GetLicenseButtonClickHandler = p_GetLicenseButtonClickHandler;
      m_UpgradeToEnterpriseVersionButtonClickHandler = p_UpgradeToEnterpriseVersionButtonClickHandler;
    }

    /// <summary>
    /// Forwards the click to the handler only; what opens, if anything, depends on that handler.
    /// </summary>
    public void HandleGetLicenseButtonClick()
    {
      m_GetLicenseButtonClickHandler.HandleButtonClick();
    }

    /// <summary>
    /// Forwards the click to the upgrade handler, which by default opens the purchase page.
    /// </summary>
    public void HandleUpgradeToEnterpriseVersionButtonClick()
    {
      m_UpgradeToEnterpriseVersionButtonClickHandler.HandleButtonClick();
    }
  }
}
