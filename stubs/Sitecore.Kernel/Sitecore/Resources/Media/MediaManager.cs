// Stand-in for the host's Sitecore.Resources.Media.MediaManager: a media item's URL is /-/media/<path below the media library>.<extension>.
using Sitecore.Data.Items;

namespace Sitecore.Resources.Media
{
    public static class MediaManager
    {
        public static string GetMediaUrl(MediaItem item) => GetMediaUrl(item, new MediaUrlOptions());

        public static string GetMediaUrl(MediaItem item, Links.UrlBuilders.MediaUrlBuilderOptions options)
        {
            var urlOptions = new MediaUrlOptions { Language = options.Language, AlwaysIncludeServerUrl = options.AlwaysIncludeServerUrl ?? false };
            urlOptions.VirtualFolder = options.VirtualFolder ?? urlOptions.VirtualFolder;
            urlOptions.MediaLinkServerUrl = options.MediaLinkServerUrl ?? urlOptions.MediaLinkServerUrl;
            return GetMediaUrl(item, urlOptions);
        }

        public static string GetMediaUrl(MediaItem item, MediaUrlOptions options)
        {
            var url = (options.VirtualFolder ?? "/").TrimEnd('/') + "/-/media" + item.MediaPath.ToLowerInvariant().Replace(' ', '-')
                + (string.IsNullOrEmpty(item.Extension) ? "" : "." + item.Extension);
            var size = (options.Width > 0 ? "&w=" + options.Width : "") + (options.Height > 0 ? "&h=" + options.Height : "") + (options.Thumbnail ? "&thn=1" : "");
            url += size.Length > 0 ? "?" + size.Substring(1) : "";
            return options.AlwaysIncludeServerUrl ? (options.MediaLinkServerUrl ?? "").TrimEnd('/') + url : url;
        }
    }
}
