/*
 * A Web Forms panel whose Visible getter checks the configuration report of an enclosing
 * AldevelComponent. Warnings alone do not hide it.
 */
using System;
using System.Web.UI.WebControls;

namespace Aldevel.UI.Controls
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class WhenConfigured : Panel
    {
        /// <summary>
        /// Hidden unless a parent AldevelComponent exists and its configuration report has no
        /// errors.
        /// </summary>
        public override bool Visible
        {
            get
            {
                bool visible = false;
                AldevelComponent component = WebUtilities.FindParent<AldevelComponent>(this);
                if (component != null)
                {
                    visible = !component.GetConfigurationReport().HasErrors;
                }

                return visible && base.Visible;
            }
            set
            {
                // Setting the property only changes the base flag, and the getter still requires
                // an error-free component on top of it.
                base.Visible = value;
            }
        }
    }
}
