// Stand-in for the host's Sitecore.ContentSearch.Analytics.Models.VisitIndexable: one visit (interaction) of a contact, crawled into the analytics index.
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Analytics.Models
{
    public class VisitIndexable : AnalyticsIndexable
    {
        public VisitIndexable(string id, IDictionary<string, object> fields)
            : base(id, fields)
        {
        }
    }
}
