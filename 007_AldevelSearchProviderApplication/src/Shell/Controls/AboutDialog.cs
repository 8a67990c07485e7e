using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Applications.Shell.Controls.Buttons;
using Aldevel.SearchProvider.Licensing;

using Sitecore.Diagnostics;
using Sitecore.Web.UI.Pages;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
    /// <summary>
    /// The dialog that is shown when the user clicks on the About ribbon button in the aldevel tab.
    /// </summary>
    public class AboutDialog : DialogForm, IHasLicenseInformationControl, IHasGetLicenseButton, IHasUpgradeToEnterpriseVersionButton
    {
        /// <summary>
        /// All license button clicks are passed to this handler; the dialog itself holds no license
        /// logic.
        /// </summary>
        private readonly ILicenseInformationButtonsClickHandler m_LicenseInformationButtonsClickHandler;

        /// <summary>
        /// Initializes a new instance of the <see cref="AboutDialog"/> class.
        /// </summary>
        public AboutDialog()
            : this(new LicenseInformationButtonsClickHandler())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AboutDialog"/> class.
        /// </summary>
        /// <param name="p_LicenseInformationButtonsClickHandler">The class that handles the buttons related to the <see cref="LicenseInformation" /> control.</param>
        public AboutDialog(ILicenseInformationButtonsClickHandler p_LicenseInformationButtonsClickHandler)
        {
            Precondition.NotNull(p_LicenseInformationButtonsClickHandler, () => p_LicenseInformationButtonsClickHandler);

            m_LicenseInformationButtonsClickHandler = p_LicenseInformationButtonsClickHandler;
        }

        /// <summary>
        /// Called when the get license button is clicked.
        /// </summary>
        public void OnGetLicenseButtonClick()
        {
            m_LicenseInformationButtonsClickHandler.HandleGetLicenseButtonClick();
        }

        /// <summary>
        /// Called when the upgrade to enterprise version button is clicked.
        /// </summary>
        public void OnUpgradeToEnterpriseVersionButtonClick()
        {
            m_LicenseInformationButtonsClickHandler.HandleUpgradeToEnterpriseVersionButtonClick();
        }
    }
}
