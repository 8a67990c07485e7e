/*
 * A Sitecore label that calls SetBoldText on itself when it is built.
 */
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.UI.Controls
{
    [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class SectionLabel : Label
    {
        public SectionLabel()
            : base()
        {
            this.SetBoldText();
        }
    }
}
