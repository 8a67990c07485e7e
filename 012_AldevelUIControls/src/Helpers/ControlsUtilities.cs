using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.UI.Controls.Helpers
{
  /// <summary>
  /// Implementation of <see cref="IControlsUtilities"/>.
  /// </summary>
  public class ControlsUtilities : IControlsUtilities
  {
    private const string SEPARATOR = "separator";
    private const char AMPERSAND = '&';
    private const char EQUAL = '=';

    public ListItem[] ConvertToListItems(IEnumerable<IItem> p_Items)
    {
      Precondition.NotNull(p_Items, () => p_Items);

      return p_Items.Select(item => new ListItem { Header = item.Name, Value = item.ID.ToString() }).ToArray();
    }

    /// <summary>
    /// The path is the source up to its first '&amp;'; a later "separator=x" segment gives the separator,
    /// else it is null. For example, "/a/b&amp;separator=|" gives "/a/b" and "|".
    /// </summary>
    public string BuildSourcePath(string p_Path, out string p_Separator)
    {
      Precondition.NotNull(p_Path, () => p_Path);

      p_Separator = null;
      string[] segments = p_Path.Split(AMPERSAND);
      foreach (string segment in segments.Skip(1).Where(segment => segment.ToLowerInvariant().Contains(SEPARATOR)))
      {
        p_Separator = segment.Substring(segment.IndexOf(EQUAL) + 1);
      }
      return segments[0];
    }
  }
}
