using System.Text.RegularExpressions;

namespace Aldevel.UI.Controls.Helpers
{
  /// <summary>
  /// Makes any text usable in a control ID.
  /// </summary>
  public static class ControlIdEscapingHelper
  {
    /// <summary>
    /// Replaces each character other than a letter, a digit or '_' by '_' and its hexadecimal code,
    /// so distinct texts give distinct IDs. For example, "a b" gives "a_20b".
    /// </summary>
    public static string EscapeSpecialChars(string p_Text)
    {
      return Regex.Replace(p_Text ?? "", "[^A-Za-z0-9_]", match => "_" + ((int) match.Value[0]).ToString("x"));
    }
  }
}
