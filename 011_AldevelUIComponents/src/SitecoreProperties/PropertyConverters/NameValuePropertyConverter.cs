/*
 * Parses a key/value field string into a dictionary through the web utility's URL-parameter
 * parser. A null or empty field returns a new empty dictionary without calling the parser.
 */
using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Aldevel.UI.Components.Dependencies;
using Aldevel.Framework.Utils;

namespace Aldevel.UI.Components.SitecoreProperties.PropertyConverters
{
    /// <summary>
    /// Converts the property from the aldevel format 'key1=value1;key2=value2' to a dictionary[key1] = value1, dictionary[key2] = value2.
    /// </summary>
    public class NameValuePropertyConverter : ISitecorePropertyConverter
    {
        private readonly IWebUtil m_WebUtil;

        /// <summary>
        /// This constructor gets the web utility from the static service fetcher so reflection can
        /// build the converter.
        /// </summary>
        public NameValuePropertyConverter()
            : this(StaticComponentsServiceFetcher.GetService<IWebUtil>())
        {
        }

        public NameValuePropertyConverter(IWebUtil p_WebUtil)
        {
            Precondition.NotNull(p_WebUtil, () => p_WebUtil);

            m_WebUtil = p_WebUtil;
        }

        public object Convert(string p_Property)
        {
            return string.IsNullOrEmpty(p_Property) ? new Dictionary<string, string>() : m_WebUtil.ParseUrlParameters(p_Property);
        }
    }
}
