/*
 * Turns a Sitecore ID into a string usable when rendering.
 */
using System.Runtime.CompilerServices;
using Sitecore.Data;

namespace Aldevel.UI.Controls.Extensions
{
  public static class IDExtensions
  {
    public static string ToStringSafeForRendering(this ID p_Id)
    {
      // Only leading and trailing braces are trimmed, and an underscore is prepended, so "{AB-12}"
      // becomes "_AB-12".
      return "_" + p_Id.ToString().Trim('{', '}');
    }
  }
}
