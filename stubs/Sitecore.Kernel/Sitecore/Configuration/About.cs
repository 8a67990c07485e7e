// Stand-in for the host's Sitecore.Configuration.About: the version the stand-in host reports, "major.minor.update.revision", from the "HostVersion" setting.
using System.Linq;

namespace Sitecore.Configuration
{
    public static class About
    {
        public static string GetVersionNumber(bool includeRevision)
        {
            string version = Settings.GetSetting("HostVersion", "10.0.0.0");
            var parts = version.Split('.');
            return includeRevision || parts.Length < 4 ? version : string.Join(".", parts.Take(parts.Length - 1));
        }
    }
}
