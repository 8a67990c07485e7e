using System;
using Sitecore.Data;

namespace Aldevel.UI.Extensions
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public static class IDExtensions
  {
    /// <summary>
    /// Converts the ID to a string that is safe for Sitecore rendering, that makes sure the ID does not start with number.
    /// </summary>
    /// <param name="p_Id">The ID.</param>
    /// <returns>The safe string representation.</returns>
    public static string ToStringSafeForRendering(this ID p_Id)
    {
      // Braces are removed and an underscore is prepended, so "{1A2B...}" becomes "_1A2B..." and
      // never starts with a digit.
      return "_" + p_Id.ToString().Trim(new[] { '{', '}' });
    }
  }
}
