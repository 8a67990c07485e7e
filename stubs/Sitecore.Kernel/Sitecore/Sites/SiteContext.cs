// Stand-in for the host's Sitecore.Sites.SiteContext: a configured site at run time, with its databases.
using Sitecore.Configuration;
using Sitecore.Data;
using Sitecore.Web;

namespace Sitecore.Sites
{
    public class SiteContext
    {
        public SiteContext(SiteInfo siteInfo)
        {
            SiteInfo = siteInfo;
        }

        public SiteInfo SiteInfo { get; private set; }

        public string Name => SiteInfo.Name;

        public string VirtualFolder => SiteInfo.VirtualFolder;

        public string Language => SiteInfo.Language;

        /// <summary>
        /// This stub joins the two by plain concatenation, while the host's SiteContext puts one
        /// slash between root path and start item.
        /// </summary>
        public string StartPath => SiteInfo.RootPath + SiteInfo.StartItem;

        public string TargetHostName => SiteInfo.TargetHostName;

        public string LoginPage => SiteInfo["loginPage"];

        public Database Database => SiteInfo.Database == "" ? null : Factory.GetDatabase(SiteInfo.Database);

        public Database ContentDatabase => SiteInfo.ContentDatabase == "" ? Database : Factory.GetDatabase(SiteInfo.ContentDatabase);
    }
}
