// Stand-in for the host's Sitecore.Links.UrlBuilders.MediaUrlBuilderOptions: the newer hosts' media URL options.
using Sitecore.Globalization;

namespace Sitecore.Links.UrlBuilders
{
    public class MediaUrlBuilderOptions
    {
        public Language Language { get; set; }

        public bool? AlwaysIncludeServerUrl { get; set; }

        public string MediaLinkServerUrl { get; set; }

        public string VirtualFolder { get; set; }

        public MediaUrlBuilderOptions Clone() => (MediaUrlBuilderOptions) MemberwiseClone();
    }
}
