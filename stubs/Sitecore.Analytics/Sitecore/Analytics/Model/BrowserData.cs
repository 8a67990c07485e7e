// Stand-in for the host's Sitecore.Analytics.Model.BrowserData: the browser of a visit.
using System;

namespace Sitecore.Analytics.Model
{
    public class BrowserData
    {
        public string BrowserMajorName { get; set; }

        public string BrowserMinorName { get; set; }

        public string BrowserVersion { get; set; }
    }
}
