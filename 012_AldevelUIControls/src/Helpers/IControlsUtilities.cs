using System.Collections.Generic;
using Aldevel.Framework.Items;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.UI.Controls.Helpers
{
  /// <summary>
  /// Heavy controls logic.
  /// </summary>
  public interface IControlsUtilities
  {
    /// <summary>
    /// Converts the given collection of Items into an array of ListItem.
    /// </summary>
    /// <param name="p_Items">The items.</param>
    ListItem[] ConvertToListItems(IEnumerable<IItem> p_Items);

    /// <summary>
    /// Builds the source path based on a provided separator.
    /// </summary>
    /// <param name="p_Path">The path.</param>
    /// <param name="p_Separator">The separator.</param>
    string BuildSourcePath(string p_Path, out string p_Separator);
  }
}
