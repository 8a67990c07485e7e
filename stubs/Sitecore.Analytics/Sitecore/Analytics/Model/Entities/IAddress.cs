// Stand-in for the host's Sitecore.Analytics.Model.Entities.IAddress: a contact's postal address.
using System;

namespace Sitecore.Analytics.Model.Entities
{
    public interface IAddress
    {
        string Country { get; set; }

        string StateProvince { get; set; }

        string City { get; set; }

        string PostalCode { get; set; }

        string StreetLine1 { get; set; }

        string StreetLine2 { get; set; }

        string StreetLine3 { get; set; }

        string StreetLine4 { get; set; }
    }
}
