/*
 * Supplies the operator picker used for string comparison conditions. It gives the inherited
 * operator macro a title, a prompt text and the folder item holding the comparison options, using
 * the same pattern as the range operator macro but a different folder.
 */
#pragma warning disable 618

using Sitecore.Collections;
using Sitecore.Data.Items;
using Sitecore.Rules;
using Sitecore.Text;
using Sitecore.Web.UI;
using System;
using System.Web;
using Aldevel.Framework.Items;
using Aldevel.Framework.Utils;
using Aldevel.UI.Helpers;
using Sitecore.Rules.RuleMacros;
using Sitecore.Web.UI.Sheer;
using Sitecore;

namespace Aldevel.UI.Rules.Macros
{
  /// <summary>
  ///   Macro for string comparison operators (no regular expressions).
  /// </summary>
#pragma warning disable 618
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class StringOperatorMacro : OperatorMacro
  {
    /// <summary>
    /// The parameterless constructor uses the Sitecore helper and the SheerResponse wrapper.
    /// </summary>
    public StringOperatorMacro() : this(new SitecoreHelper(), new SheerResponseWrapper())
    {
    }

    public StringOperatorMacro(ISitecoreHelper p_SitecoreHelper, ISheerResponse p_SheerResponse) : base(p_SitecoreHelper, p_SheerResponse)
    {
      // The title and prompt are fixed English strings set after the base constructor has run.
      Title = "Select Comparison";
      Text = "Select the alphabetical comparison to use in this rule.";
    }

    #region OperatorMacro methods

    protected override Sitecore.Data.Items.Item GetOptionsOperatorsFolderItem(ISitecoreHelper p_SitecoreHelper)
    {
      // The comparison options folder is looked up by a fixed ID in the database from the helper.
      // When that item is missing, null is passed back to the caller in place of a Sitecore item.
      IItem optionsItem = p_SitecoreHelper.GetDatabase().GetItem("{30A4CCA1-681C-49CE-93C8-9C44F3A94A86}");
      return optionsItem == null ? null : optionsItem.SitecoreItem;
    }

    #endregion
  }
#pragma warning restore 618
}
#pragma warning restore 618
