using System.Collections.Specialized;
using Sitecore;
using Sitecore.Web;

namespace Aldevel.UI.Core.Helpers
{
    /// <summary>
    /// Defines functions specific to Sitecore.
    /// </summary>
    public static class SitecoreUtilities
    {
        /// <summary>
        /// Parses a string of key/value pairs separated by delimiters into a NameValueCollection.
        /// </summary>
        /// <param name="p_UrlParameters">A delimited string of key/value pairs.</param>
        /// <returns>The results of parsing the parameter string as a NameValueCollection.</returns>
        public static NameValueCollection ParseUrlParameters(string p_UrlParameters)
        {
            // Null or empty input gives an empty collection, never null.
            NameValueCollection urlParameters = new NameValueCollection();

            if (!string.IsNullOrEmpty(p_UrlParameters))
            {
                urlParameters = WebUtil.ParseUrlParameters(p_UrlParameters);
            }
            return urlParameters;
        }
    }
}
