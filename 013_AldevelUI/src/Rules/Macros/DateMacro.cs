/*
 * Opens a date selector dialog from a rule macro, passing the current value in the URL parameters
 * and choosing the modal window size according to the detected Sitecore version.
 */
using System.Xml.Linq;
using Aldevel.Framework.Compatibility;
using Sitecore.Rules.RuleMacros;
using Sitecore.Text;
using Sitecore.Web.UI.Sheer;

namespace Aldevel.UI.Rules.Macros
{
#pragma warning disable 618
  /// <summary>
  ///   Provides the dialog for DateTime fields.
  /// </summary>
  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class DateMacro : IRuleMacro
  {
    public void Execute(XElement p_Element, string p_Name, UrlString p_Parameters, string p_Value)
    {
      //We need to pass the value to our control.
      p_Parameters.Add("value", p_Value);

      string uri = Sitecore.UIUtil.GetUri("control:Aldevel.UI.Dialogs.DateSelector", p_Parameters);

      // A new resolver is created on each call. Sitecore 7.x gets a 337 by 289 pixel dialog, and
      // every other version gets 260 by 414.
      var version = new SitecoreVersionResolver();
      if(version.IsSitecore7X)
        SheerResponse.ShowModalDialog(new UrlString(uri).ToString(), "337px", "289px", "", true);
      else
        SheerResponse.ShowModalDialog(new UrlString(uri).ToString(), "260px", "414px", "", true);
    }
  }
#pragma warning restore 618
}
