/*
 * Obsolete contract for distance search inputs: distance, latitude and longitude field names, the
 * user's coordinates as strings, geolocation providers, a Google API key and units.
 */
using System;
using Aldevel.UI.Parameters;

namespace Aldevel.UI.Mvc.Models
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IDistanceResourcesModel
  {
    string DistanceFieldName { get; }
    string LatitudeField { get; }
    string LongitudeField { get; }
    string UserLatitude { get; }
    string UserLongitude { get; }
    string GeolocationProviders { get; }
    string GoogleAPIKey { get; }
    IUnitsProperties Units { get; }
  }
}
