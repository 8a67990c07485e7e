// Stand-in for the host's Sitecore.ContentSearch.Analytics.Models.ContactTagIndexable: one tag value of a contact, crawled into the analytics index.
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Analytics.Models
{
    public class ContactTagIndexable : AnalyticsIndexable
    {
        public ContactTagIndexable(string id, IDictionary<string, object> fields)
            : base(id, fields)
        {
        }
    }
}
