// Stand-in for the host's Sitecore.Mvc.Presentation.RenderingProperties: the named properties of a rendering (data source, parameters, ...).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Sitecore.Mvc.Presentation
{
    public class RenderingProperties : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> m_Properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string this[string key]
        {
            get { string value; return m_Properties.TryGetValue(key, out value) ? value : null; }
            set { m_Properties[key] = value; }
        }

        public bool Contains(string key)
        {
            return m_Properties.ContainsKey(key);
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return m_Properties.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
