// Stand-in for the host's Sitecore.Mvc.Presentation.RenderingParameters: a rendering's parameters, parsed from their URL-encoded string.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Sitecore.Web;

namespace Sitecore.Mvc.Presentation
{
    public class RenderingParameters : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly NameValueCollection m_Parameters;

        public RenderingParameters(string parameters)
        {
            m_Parameters = WebUtil.ParseUrlParameters(parameters);
        }

        public string this[string key] => m_Parameters[key] ?? "";

        public bool Contains(string key)
        {
            return m_Parameters.AllKeys.Contains(key, StringComparer.OrdinalIgnoreCase);
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return m_Parameters.AllKeys.Where(key => key != null).Select(key => new KeyValuePair<string, string>(key, m_Parameters[key])).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
