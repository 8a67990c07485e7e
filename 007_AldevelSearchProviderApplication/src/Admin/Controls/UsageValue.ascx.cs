/*
 * A user control that renders one usage ratio as a whole percentage, or "NA" when no ratio is set.
 * When CheckThreshold is on and the ratio reaches HighUsageThreshold, it adds a CSS class and
 * shows an image. The properties are plain auto-properties, not ViewState, so the parent must set
 * them on every request before pre-render.
 */
using System;
using System.Web.UI.WebControls;

namespace Aldevel.SearchProvider.Applications.Admin.Controls
{
    public class UsageValue : System.Web.UI.UserControl
    {
        #region Constants

        private const string NOT_AVAILABLE = "NA";
        private const string HIGH_USAGE_CSS_CLASS = "high-usage";

        #endregion

        #region Controls

        protected Label UsageLabel;
        protected Image HighUsageImage;

        #endregion

        #region Properties

        public bool CheckThreshold { get; set; }

        public double HighUsageThreshold { get; set; }

        public double? Usage { get; set; }

        public string UsageDescription { get; set; }

        #endregion

        #region Event handler

        protected override void OnPreRender(EventArgs p_Args)
        {
            base.OnPreRender(p_Args);
            // The P0 format multiplies by 100 and drops decimals, so 0.8 renders as 80 with a
            // percent sign whose placement depends on the current culture.
            UsageLabel.Text = Usage != null ? $"{Usage:P0}" : NOT_AVAILABLE;
            UsageLabel.ToolTip = UsageDescription;
            // CheckThreshold defaults to false, so no highlighting happens unless the parent turns
            // it on.
            var isHighUsage = CheckThreshold && IsHighUsage();
            UsageLabel.CssClass = isHighUsage ? HIGH_USAGE_CSS_CLASS : "";
            HighUsageImage.Visible = isHighUsage;
        }

        #endregion //Event handler

        #region Private Methods

        private bool IsHighUsage()
        {
            // The comparison is inclusive, and an unset threshold is 0, so any non-null usage
            // would count as high.
            return Usage != null && Usage.Value >= HighUsageThreshold;
        }

        #endregion //Private Methods
    }
}
