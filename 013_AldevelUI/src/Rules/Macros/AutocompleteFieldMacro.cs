/*
 * Opens a modal field picker dialog from a rule macro, passing the macro's current value to the
 * dialog in the URL parameters.
 */
using System;
using System.Xml.Linq;
using Sitecore;
using Sitecore.Rules.RuleMacros;
using Sitecore.Text;
using Sitecore.Web.UI.Sheer;

namespace Aldevel.UI.Rules.Macros
{
#pragma warning disable 618
  /// <summary>Provides a picker dialog for fields.</summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class AutocompleteFieldMacro : IRuleMacro
  {
    public void Execute(XElement p_Element, string p_Name, UrlString p_Parameters, string p_Value)
    {
      // The current value is added to the parameters so the dialog receives it.
      p_Parameters.Add("value", p_Value);

      string uri = UIUtil.GetUri("control:Aldevel.UI.Controls.CustomFields.FieldPickerDialog", p_Parameters);
      // The dialog is a fixed 337 by 400 pixels.
      SheerResponse.ShowModalDialog(new UrlString(uri).ToString(), "337px", "400px", "", true);
    }
  }
#pragma warning restore 618
}
