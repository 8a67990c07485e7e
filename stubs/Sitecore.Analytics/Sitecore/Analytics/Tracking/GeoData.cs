// Stand-in for the geo-IP data of the host's current interaction.
namespace Sitecore.Analytics.Tracking
{
  public class GeoData
  {
    public double? Latitude { get; set; }

    public double? Longitude { get; set; }

    public string Country { get; set; }
  }
}
