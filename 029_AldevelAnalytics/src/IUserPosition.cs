/*
 * Coordinates are nullable, so a position may be known only partly or not at all.
 */
namespace Aldevel.Analytics
{
    public interface IUserPosition
    {
        double? Latitude { get; }

        double? Longitude { get; }
    }
}
