// Stand-in for the host's Sitecore.ContentSearch.Analytics.Models.ContactIndexable: a contact of the analytics database, crawled into the analytics index.
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Analytics.Models
{
    public class ContactIndexable : AnalyticsIndexable
    {
        public ContactIndexable(string id, IDictionary<string, object> fields)
            : base(id, fields)
        {
        }
    }
}
