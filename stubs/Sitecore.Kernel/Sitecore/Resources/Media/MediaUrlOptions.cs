// Stand-in for the host's Sitecore.Resources.Media.MediaUrlOptions: how MediaManager builds a media item's URL.
namespace Sitecore.Resources.Media
{
    public class MediaUrlOptions
    {
        public string VirtualFolder { get; set; } = "/";

        public Globalization.Language Language { get; set; }

        public bool AlwaysIncludeServerUrl { get; set; }

        public string MediaLinkServerUrl { get; set; } = "";

        public MediaUrlOptions Clone() => (MediaUrlOptions)MemberwiseClone();

        public MediaUrlOptions()
        {
        }

        public MediaUrlOptions(int width, int height, bool thumbnail)
        {
            Width = width;
            Height = height;
            Thumbnail = thumbnail;
        }

        public static MediaUrlOptions Empty => new MediaUrlOptions();

        public int Width { get; set; }

        public int Height { get; set; }

        public bool Thumbnail { get; set; }
    }
}
