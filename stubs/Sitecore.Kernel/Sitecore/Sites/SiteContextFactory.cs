// Stand-in for the host's Sitecore.Sites.SiteContextFactory: the sites of the host config's sites/site nodes.
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Sitecore.Configuration;
using Sitecore.Web;

namespace Sitecore.Sites
{
    public static class SiteContextFactory
    {
        public static List<SiteInfo> Sites
        {
            get
            {
                // Parses config on every read; the host keeps sites in its site provider.
                var nodes = Factory.GetConfigNodes("sites/site");
                return nodes == null ? new List<SiteInfo>() : nodes.Cast<XmlNode>().Select(node => new SiteInfo(node)).ToList();
            }
        }

        public static SiteContext GetSiteContext(string siteName)
        {
            var siteInfo = Sites.FirstOrDefault(site => string.Equals(site.Name, siteName, System.StringComparison.OrdinalIgnoreCase));
            return siteInfo == null ? null : new SiteContext(siteInfo);
        }
    }
}
