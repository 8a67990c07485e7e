using Sitecore.Data;

namespace Aldevel.UI.Components.Extensions
{
  public static class IDExtensions
  {
    /// <summary>
    /// Removes { } from a guid to make it displayable in a HTML element.
    /// </summary>
    /// <param name="p_Id">The Guid to be displayed in HTML</param>
    /// <returns>The guid trimmed of { } with an extra _ in front of it. (_28E35078535247308BA879AA2A8CD569)</returns>
    public static string ToStringSafeForRendering(this ID p_Id)
    {
      // ID.ToString() wraps the GUID in braces; these are trimmed, and the leading underscore
      // stops the HTML id from starting with a digit.
      return "_" + p_Id.ToString().Trim('{', '}');
    }
  }
}
