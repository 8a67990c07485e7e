// Stand-in for the host's Sitecore.Resources.Images: the shell's icons; the stand-in has no themes, so an icon's source is its path.
namespace Sitecore.Resources
{
    public static class Images
    {
        public static string GetThemedImageSource(string path) => path ?? string.Empty;
    }
}
