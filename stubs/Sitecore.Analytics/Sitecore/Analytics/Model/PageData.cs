// Stand-in for the host's Sitecore.Analytics.Model.PageData: one page of a visit, as the analytics index reads it.
using System;

namespace Sitecore.Analytics.Model
{
    public class PageData
    {
        public DateTime DateTime { get; set; }

        public int Duration { get; set; }

        public string Url { get; set; }

        public int VisitPageIndex { get; set; }
    }
}
