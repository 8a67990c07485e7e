// Stand-in for the host's Sitecore.ContentSearch.Analytics.Models.VisitPageEventIndexable: one page event of a visit, crawled into the analytics index.
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Analytics.Models
{
    public class VisitPageEventIndexable : AnalyticsIndexable
    {
        public VisitPageEventIndexable(string id, IDictionary<string, object> fields)
            : base(id, fields)
        {
        }
    }
}
