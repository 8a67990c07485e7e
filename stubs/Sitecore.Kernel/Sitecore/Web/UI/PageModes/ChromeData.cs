// Stand-in for the host's Sitecore.Web.UI.PageModes.ChromeData: what the page editor shows about a chrome (placeholder, rendering, field).
using System.Collections.Generic;

namespace Sitecore.Web.UI.PageModes
{
    public class ChromeData
    {
        public IDictionary<string, object> Custom { get; } = new Dictionary<string, object>();

        public string DisplayName { get; set; }

        public string ExpandedDisplayName { get; set; }
    }
}
