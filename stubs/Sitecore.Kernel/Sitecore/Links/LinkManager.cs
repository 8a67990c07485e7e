// Stand-in for the host's Sitecore.Links.LinkManager: an item's URL is its path below the site's start item (the virtual folder in front, the host when asked).
using System;
using Sitecore.Data.Items;

namespace Sitecore.Links
{
    public static class LinkManager
    {
        /// <summary>
        /// Leaves Site unset, so GetItemUrl strips /sitecore/content; Sitecore's default options
        /// carry the context site.
        /// </summary>
        public static UrlOptions GetDefaultUrlOptions() => new UrlOptions();

        public static string GetItemUrl(Item item) => GetItemUrl(item, GetDefaultUrlOptions());

        public static string GetItemUrl(Item item, UrlBuilders.ItemUrlBuilderOptions options) => GetItemUrl(item, (UrlOptions) options);

        public static string GetItemUrl(Item item, UrlOptions options)
        {
            var site = options.Site?.SiteInfo;
            var path = item.Paths.FullPath;
            var start = site == null ? "/sitecore/content" : (site.RootPath ?? "") + (site.StartItem ?? "");
            if (start.Length > 0 && path.StartsWith(start, StringComparison.OrdinalIgnoreCase))
            {
                path = path.Substring(start.Length);
            }
            var url = (site?.VirtualFolder ?? "/").TrimEnd('/') + (path.Length == 0 ? "/" : path);
            if (options.Language != null && !options.ShortenUrls)
            {
                url += "?sc_lang=" + options.Language.Name;
            }
            return options.AlwaysIncludeServerUrl && !string.IsNullOrEmpty(site?.TargetHostName)
                ? (string.IsNullOrEmpty(site.Scheme) ? "http" : site.Scheme) + "://" + site.TargetHostName + url
                : url;
        }
    }
}
