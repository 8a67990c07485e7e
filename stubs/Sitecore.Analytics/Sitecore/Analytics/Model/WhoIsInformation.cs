// Stand-in for the host's Sitecore.Analytics.Model.WhoIsInformation: where a visit came from, as the visitor's IP address locates it.
using System;

namespace Sitecore.Analytics.Model
{
    public class WhoIsInformation
    {
        public string AreaCode { get; set; }

        public string BusinessName { get; set; }

        public string City { get; set; }

        public string Country { get; set; }

        public string Isp { get; set; }

        public string MetroCode { get; set; }

        public string PostalCode { get; set; }

        public string Region { get; set; }
    }
}
