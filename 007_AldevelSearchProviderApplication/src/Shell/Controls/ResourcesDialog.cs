using System;
using System.Reflection;

using Aldevel.Framework.Log;
using Aldevel.SearchProvider.Applications.Shell.Controls.Buttons;
using Aldevel.SearchProvider.Licensing;

using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.Pages;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
    /// <summary>
    /// The dialog that is shown when the user clicks on the More Resources ribbon button in the aldevel tab.
    /// </summary>
    public class ResourcesDialog : DialogForm, IHasUpgradeToEnterpriseVersionButton
    {
        private readonly ILicenseManager m_LicenseManager;
        private readonly IButtonClickHandler m_UpgradeToEnterpriseVersionButtonClickHandler;

        /// <summary>
        /// Gets the place holder displaying the link where getting support.
        /// </summary>
        protected System.Web.UI.WebControls.PlaceHolder GetSupportLinkPlaceHolder;

        /// <summary>
        /// Gets the place holder displaying the link where getting a support plan.
        /// </summary>
        protected System.Web.UI.WebControls.PlaceHolder GetSupportPlanLinkPlaceHolder;

        /// <summary>
        /// Gets the panel displaying the support phone number.
        /// </summary>
        protected Border PhoneNumberPanel;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourcesDialog"/> class.
        /// </summary>
        public ResourcesDialog()
            : this(LicenseManagerSingleton.LicenseManager, new UpgradeToEnterpriseVersionButtonClickHandler())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourcesDialog"/> class.
        /// </summary>
        /// <param name="p_LicenseManager">The license manager.</param>
        /// <param name="p_UpgradeToEnterpriseVersionButtonClickHandler">The class that handles the upgrade to enterprise version button click.</param>
        public ResourcesDialog(ILicenseManager p_LicenseManager, IButtonClickHandler p_UpgradeToEnterpriseVersionButtonClickHandler)
        {
            Aldevel.Framework.CNL.Precondition.NotNull(p_LicenseManager, () => p_LicenseManager);
            Aldevel.Framework.CNL.Precondition.NotNull(p_UpgradeToEnterpriseVersionButtonClickHandler, () => p_UpgradeToEnterpriseVersionButtonClickHandler);

            m_LicenseManager = p_LicenseManager;
            m_UpgradeToEnterpriseVersionButtonClickHandler = p_UpgradeToEnterpriseVersionButtonClickHandler;
        }

        /// <summary>
        /// Called when the upgrade to enterprise version button is clicked.
        /// </summary>
        public void OnUpgradeToEnterpriseVersionButtonClick()
        {
            m_UpgradeToEnterpriseVersionButtonClickHandler.HandleButtonClick();
        }

        /// <summary>
        /// Raises the load event.
        /// </summary>
        /// <param name="p_Args">The instance containing the event data.</param>
        protected override void OnLoad(EventArgs p_Args)
        {
            s_Logger.TraceEntering("OnLoad");

            // Visibility is set before the base load runs.
            SetSupportPlanBasedControlsVisibility();
            base.OnLoad(p_Args);
            s_Logger.TraceExiting("OnLoad");
        }

        private void SetSupportPlanBasedControlsVisibility()
        {
            bool hasValidSupportPlan;
            try
            {
                var supportPlanStatus = m_LicenseManager.GetLicenseInformation().GetLicenseSupportPlanStatus();

                // An unknown status is treated like a valid plan, so the support link and phone
                // number are shown.
                hasValidSupportPlan = supportPlanStatus == LicenseSupportPlanStatus.Unknown ||
                                      supportPlanStatus == LicenseSupportPlanStatus.Active;
            }
            catch (Exception exception)
            {
                // When the status cannot be read, the dialog falls back to offering a support plan
                // instead of support.
                hasValidSupportPlan = false;
                s_Logger.Error("Unable to determine the support plan status due to an exception.", exception);
            }

            GetSupportLinkPlaceHolder.Visible = hasValidSupportPlan;
            // Exactly one of the two support links is visible at any time.
            GetSupportPlanLinkPlaceHolder.Visible = !hasValidSupportPlan;

            PhoneNumberPanel.Visible = hasValidSupportPlan;
        }

        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
