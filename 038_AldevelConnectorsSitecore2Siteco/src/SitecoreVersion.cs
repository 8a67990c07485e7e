using System;
using System.Text.RegularExpressions;
using Sitecore.Configuration;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService
{
    /// <summary>
    /// The host's version, as the host reports it, and the supported version it stands for.
    /// </summary>
    public static class SitecoreVersion
    {
        /// <summary>
        /// Only 5.3, 6.x with 7.0, and 7.1 are known; any other version is not supported.
        /// </summary>
        public static SitecoreSupportedVersion GetVersion()
        {
            Version version;
            if (!Version.TryParse(Regex.Match(ToVersionString(), @"^\d+\.\d+").Value, out version))
            {
                return SitecoreSupportedVersion.NotSupported;
            }
            if (version.Major == 7 && version.Minor == 1)
            {
                return SitecoreSupportedVersion.Version71;
            }
            if (version.Major == 6 || (version.Major == 7 && version.Minor == 0))
            {
                return SitecoreSupportedVersion.Version60;
            }
            return version.Major == 5 && version.Minor >= 3 ? SitecoreSupportedVersion.Version53 : SitecoreSupportedVersion.NotSupported;
        }

        public static string ToVersionString()
        {
            return About.GetVersionNumber(true);
        }
    }
}
