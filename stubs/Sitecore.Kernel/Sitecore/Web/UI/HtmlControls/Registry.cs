// Stand-in for the host's Sitecore.Web.UI.HtmlControls.Registry: the shell user's settings, kept in memory for the process.
using System.Collections.Concurrent;

namespace Sitecore.Web.UI.HtmlControls
{
    public static class Registry
    {
        private static readonly ConcurrentDictionary<string, string> s_Values = new ConcurrentDictionary<string, string>();

        public static bool GetBool(string key, bool defaultValue)
        {
            string value;
            bool result;
            return s_Values.TryGetValue(key, out value) && bool.TryParse(value, out result) ? result : defaultValue;
        }

        public static void SetBool(string key, bool value)
        {
            s_Values[key] = value.ToString();
        }
    }
}
