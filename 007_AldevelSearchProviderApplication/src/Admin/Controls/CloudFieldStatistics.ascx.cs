/*
 * A user control that shows the instance field count, the organization field count and the
 * organization limit, plus two usage ratios and a warning when the organization is close to or
 * over its limit. Callers set the three counts through properties kept in ViewState, so the values
 * survive postbacks. OnLoad resets every label, usage and the warning panel on each request.
 * OnPreRender then writes the numbers and computes each ratio only when its inputs pass
 * validation. The warning panel is refreshed only from the organization ratio, so the instance
 * ratio never drives the warning.
 */
using System;
using System.Web.UI.WebControls;
using Aldevel.SearchProvider.Applications.Admin.DiagnosticPackage;

namespace Aldevel.SearchProvider.Applications.Admin.Controls
{
    public class CloudFieldStatistics : System.Web.UI.UserControl
    {
        #region Constants

        /// <summary>
        /// A ratio, not a percentage: 800 of 1000 fields gives 0.80, which counts as high usage
        /// both for the warning panel here and for the two UsageValue children.
        /// </summary>
        private const double HIGH_USAGE_THRESHOLD = 0.8;
        private const string NOT_AVAILABLE = "NA";
        /// <summary>
        /// ViewState keys for the three counts; each key must be distinct or one property would
        /// overwrite another.
        /// </summary>
        private const string NUMBER_OF_INSTANCE_FIELDS_KEY = "NumberOfInstanceFields";
        private const string NUMBER_OF_ORG_FIELDS_KEY = "NumberOfOrgFields";
        private const string MAX_NUMBER_OF_ORG_FIELDS_KEY = "MaxNumberOfOrgFieldsKey";
        private const string NUMBER_OF_ORG_FIELDS_TOOLTIP = "This number includes the default system fields of the organization.";

        private const string WARNING_MESSAGE_END = "Please remove any unnecessary fields or communicate with Aldevel Support to increase the limit.";
        /// <summary>
        /// The {0} placeholder receives MaximumNumberOfOrganizationFields when the message is
        /// formatted.
        /// </summary>
        private const string NEAR_LIMIT_WARNING_MESSAGE = "The actual number of fields is about to reach the organization limit of {0}. " + WARNING_MESSAGE_END;
        private const string LIMIT_EXCEEDED_WARNING_MESSAGE = "The actual number of fields has reached or exceeds the organization limit of {0}. " + WARNING_MESSAGE_END;

        #endregion

        #region Controls

        protected PlaceHolder WarningPanel;
        protected Label WarningMessageLabel;
        protected Label NumberOfInstanceFieldsLabel;
        protected UsageValue InstanceOverLimitUsage;
        protected Label NumberOfOrganizationFieldsLabel;
        protected UsageValue OrganizationOverLimitUsage;
        protected Label MaximumNumberOfOrganizationFieldsLabel;

        #endregion

        #region Properties

        public int NumberOfInstanceFields
        {
            // A missing ViewState entry reads as 0, so an unset count is later treated as invalid
            // by the checks in OnPreRender (except the instance count, where 0 is allowed).
            get { return (int)(ViewState[NUMBER_OF_INSTANCE_FIELDS_KEY] ?? 0); }
            set { ViewState[NUMBER_OF_INSTANCE_FIELDS_KEY] = value; }
        }

        public int NumberOfOrganizationFields
        {
            get { return (int)(ViewState[NUMBER_OF_ORG_FIELDS_KEY] ?? 0); }
            set { ViewState[NUMBER_OF_ORG_FIELDS_KEY] = value; }
        }

        public int MaximumNumberOfOrganizationFields
        {
            get { return (int)(ViewState[MAX_NUMBER_OF_ORG_FIELDS_KEY] ?? 0); }
            set { ViewState[MAX_NUMBER_OF_ORG_FIELDS_KEY] = value; }
        }
        #endregion

        #region Event handler

        protected override void OnLoad(EventArgs p_Args)
        {
            base.OnLoad(p_Args);
            // Runs on every request, postbacks included, so the controls always start from the
            // reset state before OnPreRender fills them.
            InitializeControls();
        }

        protected override void OnPreRender(EventArgs p_Args)
        {
            base.OnPreRender(p_Args);

            // An instance count of 0 is accepted, but the organization count and the maximum must
            // be at least 1; requiring a positive maximum also keeps ComputeUsage from dividing by
            // zero.
            bool validNumberOfInstanceFields = NumberOfInstanceFields >= 0;
            bool validNumberOfOrganizationFields = NumberOfOrganizationFields >= 1;
            bool validMaximumNumberOfOrganizationFields = MaximumNumberOfOrganizationFields >= 1;

            NumberOfInstanceFieldsLabel.Text = NumberOfInstanceFields.ToString();
            NumberOfOrganizationFieldsLabel.Text = NumberOfOrganizationFields.ToString();
            NumberOfOrganizationFieldsLabel.ToolTip = NUMBER_OF_ORG_FIELDS_TOOLTIP;
            MaximumNumberOfOrganizationFieldsLabel.Text = MaximumNumberOfOrganizationFields.ToString();

            // Instance usage
            if (validNumberOfInstanceFields && validMaximumNumberOfOrganizationFields)
            {
                // When this branch is skipped, Usage keeps the null set in InitializeControls, so
                // the child control displays "NA".
                InstanceOverLimitUsage.Usage = ComputeUsage(NumberOfInstanceFields, MaximumNumberOfOrganizationFields);
            }

            // Organization usage
            if (validNumberOfOrganizationFields && validMaximumNumberOfOrganizationFields)
            {
                var organizationFieldsUsage = ComputeUsage(NumberOfOrganizationFields, MaximumNumberOfOrganizationFields);
                OrganizationOverLimitUsage.Usage = organizationFieldsUsage;
                // The warning panel is refreshed only here; when the organization inputs are
                // invalid it stays hidden from InitializeControls.
                RefreshWarningPanel(organizationFieldsUsage);
            }
        }

        #endregion Event handler

        #region Private Methods

        private void InitializeControls()
        {
            WarningPanel.Visible = false;

            NumberOfInstanceFieldsLabel.Text = NOT_AVAILABLE;
            NumberOfOrganizationFieldsLabel.Text = NOT_AVAILABLE;
            MaximumNumberOfOrganizationFieldsLabel.Text = NOT_AVAILABLE;

            InstanceOverLimitUsage.Usage = null;
            // The threshold only affects highlighting if the child's CheckThreshold is true, and
            // this control does not set that property.
            InstanceOverLimitUsage.HighUsageThreshold = HIGH_USAGE_THRESHOLD;

            OrganizationOverLimitUsage.Usage = null;
            OrganizationOverLimitUsage.HighUsageThreshold = HIGH_USAGE_THRESHOLD;
        }

        private double ComputeUsage(int p_Used, int p_Total)
        {
            // Rounds to two decimals before the threshold compare, so 799 of 1000 (0.799) becomes
            // 0.80 and already counts as high usage.
            return Math.Round((double)p_Used / p_Total, 2);
        }

        private bool IsHighUsage(double p_Usage)
        {
            return p_Usage >= HIGH_USAGE_THRESHOLD;
        }

        private bool IsLimitExceeded()
        {
            // Compares the raw counts rather than the rounded ratio, so exactly 1000 of 1000
            // counts as exceeded.
            return NumberOfOrganizationFields >= MaximumNumberOfOrganizationFields;
        }

        private void RefreshWarningPanel(double p_Usage)
        {
            // If the limit is exceeded the ratio is at least 1.0, which is above the threshold, so
            // the panel is always visible whenever the exceeded message is set.
            WarningPanel.Visible = IsHighUsage(p_Usage);
            var warningMessage = "";
            // The exceeded case is checked first so that at or above 100% the exceeded text wins
            // over the near-limit text; below the threshold the label is set to an empty string.
            if (IsLimitExceeded())
            {
                warningMessage = string.Format(LIMIT_EXCEEDED_WARNING_MESSAGE, MaximumNumberOfOrganizationFields);
            }
            else if (IsHighUsage(p_Usage))
            {
                warningMessage = string.Format(NEAR_LIMIT_WARNING_MESSAGE, MaximumNumberOfOrganizationFields);
            }
            WarningMessageLabel.Text = warningMessage;
        }
        #endregion //Private Methods
    }
}
