/*
 * Immutable latitude and longitude pair set once in the constructor; either coordinate may be null
 * and is stored as given, without range checks.
 */
namespace Aldevel.Analytics
{
  public class UserPosition : IUserPosition
  {
    public double? Latitude { get; private set; }

    public double? Longitude { get; private set; }

    public UserPosition(double? p_Latitude, double? p_Longitude)
    {
      Latitude = p_Latitude;
      Longitude = p_Longitude;
    }
  }
}
