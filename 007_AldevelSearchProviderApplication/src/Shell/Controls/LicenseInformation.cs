/*
 * Shows the installed license's details in a Sitecore XML control. On a first load, outside a
 * client event, it gives each child control an ID prefixed with this control's own ID. At
 * pre-render it fetches the license, either from GetLicenseDelegate when set or from the license
 * manager the factory delegate returns. It then fills the edition and organization text, the
 * feature images, the usage-limit texts, the upgrade panels and the remaining support-plan time.
 * Support-plan status is worked out once into shared fields before those sections run, because
 * both the feature and support-plan sections read it. A missing, disabled or invalid license swaps
 * the details panel for an error panel holding a short message.
 */
using System;
using System.Globalization;
using System.Reflection;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Applications.HtmlControls;
using Aldevel.SearchProvider.Applications.Shell.Controls;
using Aldevel.SearchProvider.Licensing;
using Aldevel.SearchProvider.Licensing.Exceptions;
using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.XmlControls;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
    /// <summary>
    /// Control displaying the license information for Aldevel for Sitecore.
    /// </summary>
    public class LicenseInformation : XmlControl
    {
        /// <summary>
        /// Used only to log at debug level when the license gives no support-plan expiration delay.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Each limit has a pair of texts: the "NO_" text is shown when the feature is limited with
        /// a limit of zero or less, and the "LIMITED_" format puts the formatted limit in {0}.
        /// Mirrors have a third text, used when the license does not limit them.
        /// </summary>
        private const string NO_QUERIES_LITERAL_TEXT = "Monthly Queries";
        private const string LIMITED_QUERIES_LITERAL_TEXT = "Monthly Queries: {0} / month";
        private const string NO_QUEUE_DOCUMENTS_LITERAL_TEXT = "Sitecore Items Indexing";
        private const string LIMITED_QUEUE_DOCUMENTS_LITERAL_TEXT = "Sitecore Items Indexing: {0} items";
        private const string NO_EXTERNAL_CONTENT_LITERAL_TEXT = "External Source Indexing";
        private const string LIMITED_EXTERNAL_CONTENT_LITERAL_TEXT = "External Source Indexing: {0} docs";
        private const string NO_MIRRORS_LITERAL_TEXT = "CES Mirrors";
        private const string LIMITED_MIRRORS_LITERAL_TEXT = "CES Mirrors: {0}";
        private const string UNLIMITED_MIRRORS_LITERAL_TEXT = "Unlimited CES Mirrors";
        /// <summary>
        /// m_GetLicenseManager is kept as a delegate, so the license manager is only fetched at
        /// pre-render, when no GetLicenseDelegate is set, and never in the constructor.
        /// </summary>
        private readonly ISitecoreContext m_Context;
        private readonly Func<ILicenseManager> m_GetLicenseManager;
        private readonly IAldevelForSitecoreFeaturesResolver m_AldevelFeaturesResolver;
        /// <summary>
        /// Set in OnPreRender and read by every update method below; those methods run only when it
        /// is non-null.
        /// </summary>
        private License m_License;
        /// <summary>
        /// The three support-plan fields are derived together in UpdateLicenseDetailsControls
        /// before any other update method runs. They start as "no plan" until then.
        /// </summary>
        private bool m_HasSupportPlan;
        private bool m_HasValidSupportPlan;
        private LicenseSupportPlanStatus m_SupportPlanStatus = LicenseSupportPlanStatus.Nonexistent;

        /// <summary>
        /// These child-control fields are written without null checks in OnLoad and the update
        /// methods, so the control's markup must supply them. Feature images must be
        /// LicenseFeatureStateImage instances, or the casts in SetFeatureImage and
        /// SetFeatureImageVisibility throw.
        /// </summary>
        protected Border InvalidLicensePanel;
        protected Literal InvalidLicenseLiteral;
        protected Border LicenseInformationPanel;
        protected Literal EditionLiteral;
        protected Literal OrganizationNameLiteral;
        protected Literal OrganizationIdLiteral;
        protected Literal OwnerLiteral;
        protected Border MissingOutMessagePanel;
        protected XmlControl AnalyticsLoggingFeatureImage;
        protected XmlControl DmsConditionalRenderingFeatureImage;
        protected XmlControl ContentPersonalizationFeatureImage;
        protected XmlControl LayoutPersonalizationFeatureImage;
        protected XmlControl RuleEditorFeatureImage;
        protected XmlControl RecommendationsFeatureImage;
        protected XmlControl SupportPlanFeatureImage;
        protected XmlControl MonthlyQueriesLimitFeatureImage;
        protected Literal MonthlyQueriesLimitLiteral;
        protected XmlControl UnlimitedMonthlyQueriesFeatureImage;
        protected Literal UnlimitedMonthlyQueriesLiteral;
        protected XmlControl QueueDocumentsLimitFeatureImage;
        protected Literal QueueDocumentsLimitLiteral;
        protected XmlControl UnlimitedQueueDocumentsFeatureImage;
        protected Literal UnlimitedQueueDocumentsLiteral;
        protected XmlControl ExternalDocumentsFeatureImage;
        protected Literal ExternalDocumentsLimitLiteral;
        protected XmlControl UnlimitedExternalDocumentsFeatureImage;
        protected Literal UnlimitedExternalDocumentsLiteral;
        protected XmlControl MirrorsLimitFeatureImage;
        protected Literal MirrorsLimitLiteral;
        protected XmlControl AdditionalMirrorsFeatureImage;
        protected Literal AdditionalMirrorsLiteral;
        protected Border WithSupportPlanPanel;
        protected Literal SupportPlanExpirationLabelLiteral;
        /// <summary>
        /// Declared as a plain Control, but SetSupportPlanExpirationDelayUnit casts it, and the
        /// days panel, to Span, so another control type throws InvalidCastException there.
        /// </summary>
        protected System.Web.UI.Control SupportPlanExpirationYearsPanel;
        protected Literal SupportPlanExpirationRemainingYearsLiteral;
        protected Literal SupportPlanExpirationYearsUnitLiteral;
        protected System.Web.UI.Control SupportPlanExpirationDaysPanel;
        protected Literal SupportPlanExpirationRemainingDaysLiteral;
        protected Literal SupportPlanExpirationDaysUnitLiteral;
        protected Border UpgradeToProEditionPanel;
        protected Border UpgradeToEnterpriseEditionPanel;
        protected Literal UpgradeToEnterpriseEditionLiteral;
        protected Button UpgradeToEnterpriseButton;

        /// <summary>
        /// Gets or sets a delegate to get the license of Aldevel for Sitecore.
        /// <see cref="LicenseManagerSingleton.LicenseManager.GetLicenseInformation"/>
        /// </summary>
        internal Func<License> GetLicenseDelegate { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseInformation"/> class.
        /// </summary>
        public LicenseInformation() : this(new SitecoreContextWrapper(), () => LicenseManagerSingleton.LicenseManager, AldevelForSitecoreFeaturesResolver.Instance)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseInformation"/> class.
        /// </summary>
        /// <param name="p_Context">SitecoreContext instance to call Sitecore context.</param>
        /// <param name="p_GetLicenseManager">Delegate that returns an instance related to LicenseManager</param>
        /// <param name="p_AldevelFeaturesResolver">Verifier of Aldevel for Sitecore dependencies</param>
        /// <exception cref="ArgumentNullException">if any p_Context, p_GetLicenseManager, or p_AldevelFeaturesResolver is null.</exception>
        public LicenseInformation(ISitecoreContext p_Context, Func<ILicenseManager> p_GetLicenseManager, IAldevelForSitecoreFeaturesResolver p_AldevelFeaturesResolver)
        {
            Precondition.NotNull(p_Context, () => p_Context);
            Precondition.NotNull(p_GetLicenseManager, () => p_GetLicenseManager);
            Precondition.NotNull(p_AldevelFeaturesResolver, () => p_AldevelFeaturesResolver);

            // Only references are stored here, so nothing touches the license manager during
            // construction.
            m_Context = p_Context;
            m_GetLicenseManager = p_GetLicenseManager;
            m_AldevelFeaturesResolver = p_AldevelFeaturesResolver;
        }

        /// <see cref="XmlControl.OnLoad"/>
        protected override void OnLoad(EventArgs p_Args)
        {
            base.OnLoad(p_Args);

            // IDs are assigned only on the first request, not on Sheer client events. Each one is
            // this control's ID plus a suffix: an instance with ID "Lic" gets
            // "Lic_EditionLiteral". Two instances with different IDs on one page therefore get
            // distinct child IDs.
            if (!m_Context.ClientPage.IsEvent)
            {
                InvalidLicensePanel.ID = ID + "_InvalidLicensePanel";
                InvalidLicenseLiteral.ID = ID + "_InvalidLicenseLiteral";
                LicenseInformationPanel.ID = ID + "_LicenseInformationPanel";
                EditionLiteral.ID = ID + "_EditionLiteral";
                OrganizationNameLiteral.ID = ID + "_OrganizationNameLiteral";
                OrganizationIdLiteral.ID = ID + "_OrganizationIdLiteral";
                MissingOutMessagePanel.ID = ID + "_MissingOutMessagePanel";

                AnalyticsLoggingFeatureImage.ID = ID + "_AnalyticsLoggingFeatureImage";
                DmsConditionalRenderingFeatureImage.ID = ID + "_DmsConditionalRenderingFeatureImage";
                ContentPersonalizationFeatureImage.ID = ID + "_ContentPersonalizationFeatureImage";
                LayoutPersonalizationFeatureImage.ID = ID + "_LayoutPersonalizationFeatureImage";
                RuleEditorFeatureImage.ID = ID + "_RuleEditorFeatureImage";
                RecommendationsFeatureImage.ID = ID + "_RecommendationsFeatureImage";
                SupportPlanFeatureImage.ID = ID + "_SupportPlanFeatureImage";
                MonthlyQueriesLimitFeatureImage.ID = ID + "_MonthlyQueriesLimitFeatureImage";
                MonthlyQueriesLimitLiteral.ID = ID + "_MonthlyQueriesLimitLiteral";
                UnlimitedMonthlyQueriesFeatureImage.ID = ID + "_UnlimitedMonthlyQueriesFeatureImage";
                // The ID suffix here is "_UnlimitedMonthlyQueriesLimitLiteral", not the field
                // name, so anything looking this element up by ID must use that string.
                UnlimitedMonthlyQueriesLiteral.ID = ID + "_UnlimitedMonthlyQueriesLimitLiteral";
                QueueDocumentsLimitFeatureImage.ID = ID + "_QueueDocumentsLimitFeatureImage";
                QueueDocumentsLimitLiteral.ID = ID + "_QueueDocumentsLimitLiteral";
                UnlimitedQueueDocumentsFeatureImage.ID = ID + "_UnlimitedQueueDocumentsFeatureImage";
                UnlimitedQueueDocumentsLiteral.ID = ID + "_UnlimitedQueueDocumentsLiteral";
                ExternalDocumentsFeatureImage.ID = ID + "_ExternalDocumentsFeatureImage";
                ExternalDocumentsLimitLiteral.ID = ID + "_ExternalDocumentsLimitLiteral";
                UnlimitedExternalDocumentsFeatureImage.ID = ID + "_UnlimitedExternalDocumentsFeatureImage";
                UnlimitedExternalDocumentsLiteral.ID = ID + "_UnlimitedExternalDocumentsLiteral";
                MirrorsLimitFeatureImage.ID = ID + "_MirrorsLimitFeatureImage";
                MirrorsLimitLiteral.ID = ID + "_MirrorsLimitLiteral";
                AdditionalMirrorsFeatureImage.ID = ID + "_AdditionalMirrorsFeatureImage";
                AdditionalMirrorsLiteral.ID = ID + "_AdditionalMirrorsLiteral";

                WithSupportPlanPanel.ID = ID + "_WithSupportPlanPanel";
                SupportPlanExpirationLabelLiteral.ID = ID + "_SupportPlanExpirationLabelLiteral";
                SupportPlanExpirationYearsPanel.ID = ID + "_SupportPlanExpirationYearsPanel";
                SupportPlanExpirationRemainingYearsLiteral.ID = ID + "_SupportPlanExpirationRemainingYearsLiteral";
                SupportPlanExpirationYearsUnitLiteral.ID = ID + "_SupportPlanExpirationYearsUnitLiteral";
                SupportPlanExpirationDaysPanel.ID = ID + "_SupportPlanExpirationDaysPanel";
                SupportPlanExpirationRemainingDaysLiteral.ID = ID + "_SupportPlanExpirationRemainingDaysLiteral";
                SupportPlanExpirationDaysUnitLiteral.ID = ID + "_SupportPlanExpirationDaysUnitLiteral";

                UpgradeToProEditionPanel.ID = ID + "_UpgradeToProEditionPanel";
                UpgradeToEnterpriseEditionLiteral.ID = ID + "_UpgradeToEnterpriseEditionLiteral";
                UpgradeToEnterpriseButton.ID = ID + "_UpgradeToEnterpriseButton";
            }
        }

        /// <see cref="XmlControl.OnPreRender"/>
        protected override void OnPreRender(EventArgs p_Args)
        {
            base.OnPreRender(p_Args);

            try
            {
                // A set GetLicenseDelegate takes precedence. Otherwise the manager delegate is
                // invoked on every pre-render and the license read from it.
                var licenseRetriever = GetLicenseDelegate ?? (() => m_GetLicenseManager().GetLicenseInformation());
                m_License = licenseRetriever();

                // When the retrieved license is null, nothing is updated and the panels keep their
                // markup state.
                UpdateLicenseDetailsControls();
            }
            catch (Exception ex) when (ex is LicenseNotFoundException || ex is Framework.Exceptions.CriticalException)
            {
                // The filter catches only these two exception types. The message depends on
                // whether the features resolver reports the product as enabled: enabled gives "No
                // license", otherwise the disabled message.
                var message = m_AldevelFeaturesResolver.IsEnabled() ? "No license" : "Aldevel for Sitecore is disabled";

                DisplayLicenseError(message);
            }
            catch (InvalidLicenseException)
            {
                // Exceptions of any other type than the three handled here propagate out of
                // OnPreRender.
                DisplayLicenseError("Invalid license");
            }
        }

        #region License Details Controls

        private void UpdateLicenseDetailsControls()
        {
            if (m_License != null)
            {
                // Worked cases: Active gives a plan that is also valid; Expired gives a plan that
                // is not valid; Nonexistent gives neither. Any other status counts as both a plan
                // and a valid one.
                m_SupportPlanStatus = m_License.GetLicenseSupportPlanStatus();
                m_HasSupportPlan = m_SupportPlanStatus != LicenseSupportPlanStatus.Nonexistent;
                m_HasValidSupportPlan = m_HasSupportPlan && m_SupportPlanStatus != LicenseSupportPlanStatus.Expired;

                // Must run first, since it swaps the error panel for the details panel before the
                // detail controls are filled.
                SetDefaultValues();

                UpdateFeaturesControls();
                UpdateLicenseTypeControls();
                UpdateSupportPlanControls();
            }
        }

        private void SetDefaultValues()
        {
            InvalidLicensePanel.Visible = false;
            LicenseInformationPanel.Visible = true;

            // Null license strings are shown as empty text through SetLiteralControlText.
            SetLiteralControlText(EditionLiteral, m_License.EditionName);
            SetLiteralControlText(OrganizationNameLiteral, m_License.OrganizationName);
            SetLiteralControlText(OrganizationIdLiteral, m_License.OrganizationId);
            SetLiteralControlText(OwnerLiteral, m_License.OwnerEmail);
        }

        private void UpdateFeaturesControls()
        {
            var analyticsLogging = m_License.IsAnalyticsLoggingEnabled;
            SetFeatureImage(analyticsLogging, AnalyticsLoggingFeatureImage);

            // ExternalDocumentsFeatureImage is set here from IsExternalContentEnabled.
            // SetExternalDocumentsLimitControls sets it again later from OtherDocumentsLimit, and
            // that later call runs last.
            var externalContent = m_License.IsExternalContentEnabled;
            SetFeatureImage(externalContent, ExternalDocumentsFeatureImage);

            var dmsConditionalRendering = m_License.IsDmsConditionalRenderingEnabled;
            SetFeatureImage(dmsConditionalRendering, DmsConditionalRenderingFeatureImage);

            var ruleEditor = m_License.IsRuleEditorEnabled;
            SetFeatureImage(ruleEditor, RuleEditorFeatureImage);

            var recommendations = m_License.IsAldevelMLRecommendationsEnabled;
            SetFeatureImage(recommendations, RecommendationsFeatureImage);

            var contentPersonalization = m_License.IsContentPersonalizationEnabled;
            SetFeatureImage(contentPersonalization, ContentPersonalizationFeatureImage);

            var layoutPersonalization = m_License.IsLayoutPersonalizationEnabled;
            SetFeatureImage(layoutPersonalization, LayoutPersonalizationFeatureImage);

            SetMonthlyQueriesLimitControls();
            SetQueueDocumentsLimitControls();
            SetExternalDocumentsLimitControls();
            SetMirrorsLimitControls();

            // An expired plan counts as no support here, because only m_HasValidSupportPlan is
            // used.
            SetFeatureImage(m_HasValidSupportPlan, SupportPlanFeatureImage);

            // && binds tighter than ||. An Enterprise license with an Active plan, or a cloud-only
            // Pro license, hides the message. An Enterprise license with an expired plan, or a
            // non-cloud Pro license, shows it.
            var hasMissingOutFeatures = !(m_License.IsEnterpriseEdition && m_HasValidSupportPlan || m_License.IsCloudOnlyLicense && m_License.IsProEdition);
            MissingOutMessagePanel.Visible = hasMissingOutFeatures;
        }

        private void UpdateLicenseTypeControls()
        {
            // Shown for any license that is not cloud-only, and also for cloud-only trial
            // licenses.
            UpgradeToProEditionPanel.Visible = !m_License.IsCloudOnlyLicense || m_License.IsTrialEdition;
            
            // Shown only for non-cloud-only Free licenses. The literal and button below are still
            // filled when this panel is hidden.
            UpgradeToEnterpriseEditionPanel.Visible = !m_License.IsCloudOnlyLicense && m_License.IsFreeEdition;
            SetLiteralControlText(UpgradeToEnterpriseEditionLiteral, m_License.IsEnterpriseEdition ? "Enjoy all the Enterprise features" : "Get the Enterprise Edition");

            UpgradeToEnterpriseButton.Header = m_License.IsEnterpriseEdition ? "View all features" : "Upgrade";
            // Assigning the base class first means " lightButton" is appended at most once per
            // call, and only for Enterprise licenses.
            UpgradeToEnterpriseButton.Class = "linkButton bigButton";
            if (m_License.IsEnterpriseEdition)
            {
                UpgradeToEnterpriseButton.Class += " lightButton";
            }
        }

        private void UpdateSupportPlanControls()
        {
            WithSupportPlanPanel.Visible = m_HasSupportPlan;

            if (m_HasSupportPlan)
            {
                string message;

                // Nonexistent never reaches here because of the m_HasSupportPlan check. Any status
                // other than Active or Expired gets the default "You're covered for" label.
                switch (m_SupportPlanStatus)
                {
                    case LicenseSupportPlanStatus.Active:
                        message = "Still valid for";
                        break;

                    case LicenseSupportPlanStatus.Expired:
                        message = "Support expired since";
                        break;

                    default:
                        message = "You're covered for";
                        break;
                }

                SetLiteralControlText(SupportPlanExpirationLabelLiteral, message);
                SetSupportPlanExpirationDelay();
            }
        }

        private void SetSupportPlanExpirationDelay()
        {
            var years = 0;
            var days = 0;
            var expirationDelay = m_License.GetLicenseExpirationDelay();

            // A null delay, or zero years and zero days, falls back to showing "1 day" so the
            // panel is not left empty. A delay of 2 years and 0 days shows "2 years" and hides the
            // days panel.
            if (expirationDelay == null || (expirationDelay.Years == 0 && expirationDelay.Days == 0))
            {
                days = 1;
                s_Logger.Debug("No support plan expiration delay returned by the license's GetSupportPlanExpirationDelay method. Displaying 1 day until support plan expiration.");
            }
            else
            {
                years = expirationDelay.Years;
                days = expirationDelay.Days;
            }

            // Years are handled before days, each in its own panel. A unit whose count is zero has
            // its panel hidden.
            SetSupportPlanExpirationDelayUnit(years, "year", SupportPlanExpirationYearsPanel, SupportPlanExpirationRemainingYearsLiteral,
                SupportPlanExpirationYearsUnitLiteral);
            SetSupportPlanExpirationDelayUnit(days, "day", SupportPlanExpirationDaysPanel, SupportPlanExpirationRemainingDaysLiteral,
                SupportPlanExpirationDaysUnitLiteral);
        }

        private void SetSupportPlanExpirationDelayUnit(int p_Number, string p_Unit, System.Web.UI.Control p_UnitPanel,
            Literal p_NumberLiteral, Literal p_UnitLiteral)
        {
            // A count of zero hides the unit's panel. Any non-zero count shows it, and only counts
            // above 1 get the plural "s": 1 gives "1 day", 3 gives "3 days".
            var isBeforeExpiration = p_Number != 0;
            ((Span)p_UnitPanel).Visible = isBeforeExpiration;

            if (isBeforeExpiration)
            {
                // Formatted with the invariant culture, so the number does not depend on the
                // server's culture settings.
                SetLiteralControlText(p_NumberLiteral, p_Number.ToString(NumberFormatInfo.InvariantInfo));
                SetLiteralControlText(p_UnitLiteral, p_Unit + (p_Number > 1 ? "s" : ""));
            }
        }

        private void SetLiteralControlText(Literal p_LiteralControl, string p_Text)
        {
            // Null becomes empty text, so a literal never keeps its markup text when a license
            // field is null.
            p_LiteralControl.Text = p_Text ?? "";
        }

        /// <summary>
        /// Sets only the enabled state. Visibility is controlled separately through
        /// SetFeatureImageVisibility.
        /// </summary>
        private void SetFeatureImage(bool p_IsFeatureEnabled, XmlControl p_ImageControl)
        {
            ((LicenseFeatureStateImage)p_ImageControl).SetIsFeatureEnabled(p_IsFeatureEnabled);
        }

        /// <summary>
        /// The counterpart of SetFeatureImage, used where a feature image is shown or hidden rather
        /// than marked enabled.
        /// </summary>
        private void SetFeatureImageVisibility(bool p_IsFeatureVisible, XmlControl p_ImageControl)
        {
            ((LicenseFeatureStateImage)p_ImageControl).SetVisibility(p_IsFeatureVisible);
        }

        /// <summary>
        /// Limited with a limit of 0 shows "Monthly Queries", disables the limit image and hides
        /// the unlimited image and literal. Not limited hides the limit literal and image and shows
        /// the unlimited image enabled. A positive limit fills the format with the limit passed
        /// through FormatUsingSiSuffixAbbreviation.
        /// </summary>
        private void SetMonthlyQueriesLimitControls()
        {
            var isMonthlyQueriesLimited = m_License.IsMonthlyQueriesLimited;

            if (isMonthlyQueriesLimited)
            {
                MonthlyQueriesLimitLiteral.Text = m_License.MonthlyQueriesLimit > 0
                    ? string.Format(LIMITED_QUERIES_LITERAL_TEXT, m_License.MonthlyQueriesLimit.FormatUsingSiSuffixAbbreviation())
                    : NO_QUERIES_LITERAL_TEXT;
            }

            MonthlyQueriesLimitLiteral.Visible = isMonthlyQueriesLimited;

            // The limit image's enabled state is set from the limit even when the image is then
            // hidden for an unlimited license.
            SetFeatureImage(m_License.MonthlyQueriesLimit > 0, MonthlyQueriesLimitFeatureImage);
            SetFeatureImageVisibility(isMonthlyQueriesLimited, MonthlyQueriesLimitFeatureImage);

            SetFeatureImage(!isMonthlyQueriesLimited, UnlimitedMonthlyQueriesFeatureImage);
            var showUnlimitedMonthlyQueriesFeatureImage = !isMonthlyQueriesLimited;
            SetFeatureImageVisibility(showUnlimitedMonthlyQueriesFeatureImage, UnlimitedMonthlyQueriesFeatureImage);
            UnlimitedMonthlyQueriesLiteral.Visible = showUnlimitedMonthlyQueriesFeatureImage;
        }

        /// <summary>
        /// Follows the same pattern as monthly queries, driven by the license's push-documents flag
        /// and limit.
        /// </summary>
        private void SetQueueDocumentsLimitControls()
        {
            var isQueueDocumentsLimited = m_License.IsPushDocumentsLimited;

            if (isQueueDocumentsLimited)
            {
                QueueDocumentsLimitLiteral.Text = m_License.PushDocumentsLimit > 0
                    ? string.Format(LIMITED_QUEUE_DOCUMENTS_LITERAL_TEXT, m_License.PushDocumentsLimit.FormatUsingSiSuffixAbbreviation())
                    : NO_QUEUE_DOCUMENTS_LITERAL_TEXT;
            }

            QueueDocumentsLimitLiteral.Visible = isQueueDocumentsLimited;

            SetFeatureImage(m_License.PushDocumentsLimit > 0, QueueDocumentsLimitFeatureImage);
            SetFeatureImageVisibility(isQueueDocumentsLimited, QueueDocumentsLimitFeatureImage);

            SetFeatureImage(!isQueueDocumentsLimited, UnlimitedQueueDocumentsFeatureImage);
            var showUnlimitedQueueDocumentsFeatureImage = !isQueueDocumentsLimited;
            SetFeatureImageVisibility(showUnlimitedQueueDocumentsFeatureImage, UnlimitedQueueDocumentsFeatureImage);
            UnlimitedQueueDocumentsLiteral.Visible = showUnlimitedQueueDocumentsFeatureImage;
        }

        /// <summary>
        /// Follows the same pattern, driven by the other-documents flag and limit. The limit is
        /// read once into a local and used for both the text and the image.
        /// </summary>
        private void SetExternalDocumentsLimitControls()
        {
            var isOtherDocumentsLimited = m_License.IsOtherDocumentsLimited;
            var otherDocumentsLimit = m_License.OtherDocumentsLimit;

            if (isOtherDocumentsLimited)
            {
                ExternalDocumentsLimitLiteral.Text = otherDocumentsLimit > 0
                    ? string.Format(LIMITED_EXTERNAL_CONTENT_LITERAL_TEXT, otherDocumentsLimit.FormatUsingSiSuffixAbbreviation())
                    : NO_EXTERNAL_CONTENT_LITERAL_TEXT;
            }

            ExternalDocumentsLimitLiteral.Visible = isOtherDocumentsLimited;

            SetFeatureImage(otherDocumentsLimit > 0, ExternalDocumentsFeatureImage);
            SetFeatureImageVisibility(isOtherDocumentsLimited, ExternalDocumentsFeatureImage);

            SetFeatureImage(!isOtherDocumentsLimited, UnlimitedExternalDocumentsFeatureImage);
            var showUnlimitedExternalDocumentsFeatureImage = !isOtherDocumentsLimited;
            SetFeatureImageVisibility(showUnlimitedExternalDocumentsFeatureImage, UnlimitedExternalDocumentsFeatureImage);
            UnlimitedExternalDocumentsLiteral.Visible = showUnlimitedExternalDocumentsFeatureImage;
        }

        private void SetMirrorsLimitControls()
        {
            var isMirrorsLimited = m_License.IsMirrorsLimited;
            var mirrorsLimit = m_License.MirrorsLimit;

            // The mirrors image is enabled for a positive limit or when mirrors are not limited.
            // The additional-mirrors image appears only on a non-cloud-only license limited to
            // exactly 1 mirror.
            var showMirrorsFeatureImage = mirrorsLimit > 0 || !isMirrorsLimited;
            var showAdditionalMirrorsFeatureImage = !m_License.IsCloudOnlyLicense && isMirrorsLimited && mirrorsLimit == 1;

            // Cloud-only licenses hide the mirrors image and literal. Otherwise the text is
            // chosen: not limited gives the unlimited text, a positive limit gives "CES Mirrors:
            // {0}" with the formatted limit, and a limit of zero or less gives "CES Mirrors".
            // Visibility is left as it is in that branch.
            if (!m_License.IsCloudOnlyLicense)
            {
                var mirrorsLimitText = UNLIMITED_MIRRORS_LITERAL_TEXT;

                if (isMirrorsLimited)
                {
                    mirrorsLimitText = mirrorsLimit > 0
                        ? string.Format(LIMITED_MIRRORS_LITERAL_TEXT, mirrorsLimit.FormatUsingSiSuffixAbbreviation())
                        : NO_MIRRORS_LITERAL_TEXT;
                }

                MirrorsLimitLiteral.Text = mirrorsLimitText;
                SetFeatureImage(showMirrorsFeatureImage, MirrorsLimitFeatureImage);
            }
            else
            {
                SetFeatureImageVisibility(false, MirrorsLimitFeatureImage);
                MirrorsLimitLiteral.Visible = false;
            }

            // The additional-mirrors image is always marked disabled; only its visibility varies.
            SetFeatureImage(false, AdditionalMirrorsFeatureImage);
            SetFeatureImageVisibility(showAdditionalMirrorsFeatureImage, AdditionalMirrorsFeatureImage);
            AdditionalMirrorsLiteral.Visible = showAdditionalMirrorsFeatureImage;
        }

        #endregion

        /// <summary>
        /// The reverse of SetDefaultValues. It shows the error panel with the message and hides the
        /// details panel, and it is reached only from the exception handlers in OnPreRender.
        /// </summary>
        private void DisplayLicenseError(string p_ErrorMessage)
        {
            SetLiteralControlText(InvalidLicenseLiteral, p_ErrorMessage);
            InvalidLicensePanel.Visible = true;
            LicenseInformationPanel.Visible = false;
        }
    }
}
