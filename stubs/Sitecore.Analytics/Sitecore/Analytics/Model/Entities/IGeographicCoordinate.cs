// Stand-in for the host's Sitecore.Analytics.Model.Entities.IGeographicCoordinate: the position of an address.
using System;

namespace Sitecore.Analytics.Model.Entities
{
    public interface IGeographicCoordinate
    {
        float Latitude { get; set; }

        float Longitude { get; set; }
    }
}
