using System;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Licensing;

using Sitecore.Web.UI.XmlControls;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
    /// <summary>
    /// A Sitecore wizard page that displays the details about the license in a <see cref="LicenseInformation"/> control.
    /// </summary>
    public class LicenseDetailsWizardFormPage : AldevelWizardFormPage
    {
        private readonly ISitecoreContext m_Context;
        private Func<License> m_GetLicenseDelegate;

        /// <summary>
        /// Gets the license detail.
        /// </summary>
        protected XmlControl LicenseDetail;

        /// <summary>
        /// Gets or sets the delegate to use to get the licence for the <see cref="LicenseInformation"/> control.
        /// </summary>
        /// <value>The get license delegate.</value>
        internal Func<License> GetLicenseDelegate
        {
            get
            {
                return m_GetLicenseDelegate;
            }
            set
            {
                m_GetLicenseDelegate = value;
                // Pushes the new delegate to the license control straight away if the control
                // already exists.
                UpdateGetLicenseDelegateOnLicenseControl(m_GetLicenseDelegate);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseDetailsWizardFormPage"/> class.
        /// </summary>
        public LicenseDetailsWizardFormPage()
            : this(new SitecoreContextWrapper())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseDetailsWizardFormPage"/> class.
        /// </summary>
        /// <param name="p_Context">The context.</param>
        public LicenseDetailsWizardFormPage(ISitecoreContext p_Context)
        {
            Precondition.NotNull(p_Context, () => p_Context);

            m_Context = p_Context;
        }


        /// <summary>
        /// Raises the <see cref="E:Load"/> event.
        /// </summary>
        /// <param name="p_Args">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnLoad(EventArgs p_Args)
        {
            base.OnLoad(p_Args);

            // Reapplied on every load, including events, so the control gets the delegate set
            // before it was created.
            UpdateGetLicenseDelegateOnLicenseControl(GetLicenseDelegate);

            if (!m_Context.ClientPage.IsEvent)
            {
                // The unique id is set only on the first load so it stays the same across client
                // events.
                ControlUtilities.SetControlUniqueId(LicenseDetail);
            }
        }

        private void UpdateGetLicenseDelegateOnLicenseControl(Func<License> p_GetLicenseDelegate)
        {
            var licenseInformation = LicenseDetail as LicenseInformation;
            // Checks the property rather than the argument; when the delegate is null the control
            // keeps its own.
            if (GetLicenseDelegate != null && licenseInformation != null)
            {
                licenseInformation.GetLicenseDelegate = p_GetLicenseDelegate;
            }
        }
    }
}
