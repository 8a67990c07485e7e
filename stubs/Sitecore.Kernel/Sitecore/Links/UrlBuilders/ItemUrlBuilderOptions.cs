// Stand-in for the host's Sitecore.Links.UrlBuilders.ItemUrlBuilderOptions: the newer hosts' item URL options; unset values keep the defaults.
using Sitecore.Globalization;
using Sitecore.Sites;

namespace Sitecore.Links.UrlBuilders
{
    public class ItemUrlBuilderOptions
    {
        public bool? AlwaysIncludeServerUrl { get; set; }

        public Language Language { get; set; }

        public bool? ShortenUrls { get; set; }

        public SiteContext Site { get; set; }

        public object Clone() => MemberwiseClone();

        public static explicit operator UrlOptions(ItemUrlBuilderOptions options)
        {
            var urlOptions = new UrlOptions { Language = options.Language, Site = options.Site };
            urlOptions.AlwaysIncludeServerUrl = options.AlwaysIncludeServerUrl ?? urlOptions.AlwaysIncludeServerUrl;
            urlOptions.ShortenUrls = options.ShortenUrls ?? urlOptions.ShortenUrls;
            return urlOptions;
        }
    }
}
