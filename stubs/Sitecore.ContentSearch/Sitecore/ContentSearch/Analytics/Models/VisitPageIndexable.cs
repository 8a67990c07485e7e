// Stand-in for the host's Sitecore.ContentSearch.Analytics.Models.VisitPageIndexable: one page of a visit, crawled into the analytics index.
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Analytics.Models
{
    public class VisitPageIndexable : AnalyticsIndexable
    {
        public VisitPageIndexable(string id, IDictionary<string, object> fields)
            : base(id, fields)
        {
        }
    }
}
