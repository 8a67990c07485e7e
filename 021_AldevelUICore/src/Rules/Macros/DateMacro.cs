/*
 * Rule macro that opens the Aldevel date selector in a modal dialog, passing the current value as
 * the 'value' URL parameter. The caller's UrlString is changed by that addition.
 */
using System.Xml.Linq;
using Aldevel.Framework.Compatibility;
using Sitecore.Rules.RuleMacros;
using Sitecore.Text;
using Sitecore.Web.UI.Sheer;

namespace Aldevel.UI.Core.Rules.Macros
{
    /// <summary>
    /// Display a date picker to select a date
    /// </summary>
    public class DateMacro : IRuleMacro
    {
        /// <see cref="IRuleMacro.Execute(System.Xml.Linq.XElement, string, UrlString, string)"/>
        public void Execute(XElement p_Element, string p_Name, UrlString p_Parameters, string p_Value)
        {
            p_Parameters.Add("value", p_Value);

            string dialogSource = Sitecore.UIUtil.GetUri("control:Aldevel.UI.Controls.Dialogs.DateSelector", p_Parameters);

            // Only the dialog size depends on this version check: 337px × 289px on Sitecore 7.x,
            // and 260px × 414px otherwise.
            if (new SitecoreVersionResolver().IsSitecore7X)
            {
                UrlString urlString = new UrlString(dialogSource);
                SheerResponse.ShowModalDialog(urlString.ToString(), "337px", "289px", "", true);
	        }
	        else
	        {
                UrlString urlString = new UrlString(dialogSource);
                SheerResponse.ShowModalDialog(urlString.ToString(), "260px", "414px", "", true);
	        }
        }
    }
}
