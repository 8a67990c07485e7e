/*
 * Dialog that shows license information and forwards its get-license and upgrade button clicks to
 * a license button click handler. The parameterless constructor uses the default handler, and the
 * other constructor lets a caller supply its own.
 */
using Aldevel.Framework.CNL;
using Aldevel.SearchProvider.Applications.Shell.Controls.Buttons;
using Sitecore.Web.UI.Pages;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  public class LicenseDialog : DialogForm, IHasLicenseInformationControl, IHasGetLicenseButton, IHasUpgradeToEnterpriseVersionButton
  {
    #region Private Members

    private readonly ILicenseInformationButtonsClickHandler m_LicenseInformationButtonsClickHandler;

    #endregion

    #region Constructors

    public LicenseDialog() : this(new LicenseInformationButtonsClickHandler()) {}

    public LicenseDialog(ILicenseInformationButtonsClickHandler p_LicenseInformationButtonsClickHandler)
    {
      // The handler is required because both click methods call it without a check.
      Precondition.NotNull(p_LicenseInformationButtonsClickHandler, () => p_LicenseInformationButtonsClickHandler);

      m_LicenseInformationButtonsClickHandler = p_LicenseInformationButtonsClickHandler;
    }

    #endregion

    #region Button click handlers

    /// <summary>
    /// Delegates the click entirely to the injected handler.
    /// </summary>
    public void OnGetLicenseButtonClick()
    {
      m_LicenseInformationButtonsClickHandler.HandleGetLicenseButtonClick();
    }

    public void OnUpgradeToEnterpriseVersionButtonClick()
    {
      m_LicenseInformationButtonsClickHandler.HandleUpgradeToEnterpriseVersionButtonClick();
    }

    #endregion
  }
}
