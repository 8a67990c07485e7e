/*
 * HTML-encodes text with the AntiXss encoder, using numeric rather than named character
 * references.
 */
using System.Web.Security.AntiXss;

namespace Aldevel.Framework.Utils
{
    public static class HtmlUtil
    {
        public static string HtmlEncode(string p_Content)
        {
            return AntiXssEncoder.HtmlEncode(p_Content, false);
        }
    }
}
