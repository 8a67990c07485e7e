// Stand-in for the host's Sitecore.Analytics.Model.OperatingSystemData: the operating system of a visit.
using System;

namespace Sitecore.Analytics.Model
{
    public class OperatingSystemData
    {
        public string Name { get; set; }

        public string MajorVersion { get; set; }

        public string MinorVersion { get; set; }
    }
}
