/*
 * Obsolete helper contract that converts items into a ListItem array and builds a source path,
 * also returning a separator through an out parameter.
 */
using System;
using System.Collections.Generic;
using Aldevel.Framework.Items;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.UI.Controls
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IControlsUtilities
  {
    ListItem[] ConvertToListItems(IEnumerable<IItem> p_Items);

    string BuildSourcePath(string p_Path, out string p_Separator);
  }
}
