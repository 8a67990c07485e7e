// Stand-in for the host's Sitecore.Web.SiteInfo: a site's settings, taken from the attributes of its config node.
using System;
using System.Collections.Generic;
using System.Xml;

namespace Sitecore.Web
{
    public class SiteInfo
    {
        private readonly Dictionary<string, string> m_Properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public SiteInfo(XmlNode siteNode)
        {
            foreach (XmlAttribute attribute in siteNode.Attributes)
            {
                m_Properties[attribute.Name] = attribute.Value;
            }
        }

        public string this[string key]
        {
            get { string value; return m_Properties.TryGetValue(key, out value) ? value : ""; }
        }

        public string Name => this["name"];

        public string ContentLanguage => this["contentLanguage"];

        public string ContentStartItem => this["contentStartItem"];

        public string Database => this["database"];

        public string ContentDatabase => this["content"];

        public bool IsActive => this["enabled"] != "false";

        public string Language => this["language"];

        public string RootPath => this["rootPath"];

        public string StartItem => this["startItem"];

        public string Scheme => this["scheme"];

        public string TargetHostName => this["targetHostName"];

        public string VirtualFolder => this["virtualFolder"] == "" ? "/" : this["virtualFolder"];
    }
}
