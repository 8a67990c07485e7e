/*
 * Rule macro that opens the Aldevel field picker as a 337px × 400px modal dialog. The current
 * value is added to the caller's parameters as 'value' before the control URI is built, so the
 * dialog receives it in its URL and the UrlString passed in is changed.
 */
using System.Xml.Linq;
using Sitecore.Rules.RuleMacros;
using Sitecore.Text;
using Sitecore.Web.UI.Sheer;

namespace Aldevel.UI.Core.Rules.Macros
{
    public class AutocompleteFieldMacro : IRuleMacro
    {
        /// <see cref="IRuleMacro.Execute(System.Xml.Linq.XElement, string, UrlString, string)"/>
        public void Execute(XElement p_Element, string p_Name, UrlString p_Parameters, string p_Value)
        {
	        p_Parameters.Add("value", p_Value);
	        string url = Sitecore.UIUtil.GetUri("control:Aldevel.UI.Controls.CustomFields.FieldPickerDialog", p_Parameters);
	        UrlString urlString = new UrlString(url);
	        SheerResponse.ShowModalDialog(urlString.ToString(), "337px", "400px", "",
                                          true);
        }
    }
}
