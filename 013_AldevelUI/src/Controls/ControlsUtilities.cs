/*
 * Converts items into dropdown entries, using the item name as header and the ID string as value,
 * and splits a field source string into a path and an optional separator option.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Utils;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.UI.Controls
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class ControlsUtilities : IControlsUtilities
  {
    private const string SEPARATOR = "separator";
    private const string EQUAL = "=";
    private const char AMPERSAND = '&';

    public ListItem[] ConvertToListItems(IEnumerable<IItem> p_Items)
    {
      Precondition.NotNull(() => p_Items);

      return p_Items.Select(item => new ListItem { Header = item.Name, Value = item.ID.ToString() }).ToArray();
    }

    public string BuildSourcePath(string p_Path, out string p_Separator)
    {
      Precondition.NotNull(() => p_Path);

      p_Separator = null;

      string path;
      // Example: "/a/b&separator=|" gives path "/a/b"; the split yields "separator=|", the text
      // after "=" gives "|".
      if (p_Path.IndexOf(AMPERSAND) > -1)
      {
        path = p_Path.Substring(0, p_Path.IndexOf(AMPERSAND));

        if (StringUtilities.IndexOfIgnoreCase(p_Path.ToLowerInvariant(), SEPARATOR, p_Path.IndexOf(AMPERSAND)) > -1)
        {
          string[] splitString = p_Path.Split(AMPERSAND);
          // Every later segment is checked, so if several mention the separator the last one wins;
          // a segment without "=" is taken whole.
          for (int i = 1; i < splitString.Length; i++)
          {
            if (StringUtilities.IndexOfIgnoreCase(splitString[i].ToLowerInvariant(), SEPARATOR) > -1)
            {
              p_Separator =
                splitString[i].Substring(StringUtilities.IndexOfIgnoreCase(splitString[i], EQUAL) > -1
                                           ? StringUtilities.IndexOfIgnoreCase(splitString[i], EQUAL)
                                           + 1
                                           : 0);
            }
          }
        }
      }
      else
      {
        // With no ampersand the whole string is the path and the separator stays null.
        path = p_Path;
      }

      return path;
    }
  }
}
