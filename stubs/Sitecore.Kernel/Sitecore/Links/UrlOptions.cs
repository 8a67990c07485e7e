// Stand-in for the host's Sitecore.Links.UrlOptions: how LinkManager builds an item's URL.
using Sitecore.Globalization;
using Sitecore.Sites;

namespace Sitecore.Links
{
    public class UrlOptions
    {
        public bool AlwaysIncludeServerUrl { get; set; }

        public Language Language { get; set; }

        public bool ShortenUrls { get; set; } = true;

        public SiteContext Site { get; set; }

        public object Clone() => MemberwiseClone();
    }
}
