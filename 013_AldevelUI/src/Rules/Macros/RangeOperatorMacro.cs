/*
 * Supplies the operator picker used for range conditions. It gives the inherited operator macro a
 * title, a prompt text and the folder item that holds the range operator options.
 */
#pragma warning disable 618

using System;
using Aldevel.Framework.Items;
using Aldevel.Framework.Utils;
using Aldevel.UI.Helpers;

namespace Aldevel.UI.Rules.Macros
{
  /// <summary>
  ///   Macro for range operators.
  /// </summary>
#pragma warning disable 618
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class RangeOperatorMacro : OperatorMacro
  {
    /// <summary>
    /// The parameterless constructor uses the Sitecore helper and the SheerResponse wrapper.
    /// </summary>
    public RangeOperatorMacro() : this(new SitecoreHelper(), new SheerResponseWrapper())
    {
    }

    public RangeOperatorMacro(ISitecoreHelper p_SitecoreHelper, ISheerResponse p_SheerResponse) : base(p_SitecoreHelper, p_SheerResponse)
    {
      Title = "Select Boundaries";
      Text = "Select the boundaries you want to include/exclude.";
    }

    #region OperatorMacro methods

    protected override Sitecore.Data.Items.Item GetOptionsOperatorsFolderItem(ISitecoreHelper p_SitecoreHelper)
    {
      // The options folder is looked up by a fixed ID in the database from the helper. If that
      // item is not found, null is returned rather than an exception being thrown.
      IItem optionsItem = p_SitecoreHelper.GetDatabase().GetItem("{7F53A51C-054B-4277-A17F-8D4CDF47DE8A}");
      return optionsItem == null ? null : optionsItem.SitecoreItem;
    }

    #endregion
  }
#pragma warning restore 618
}
#pragma warning restore 618
