/*
 * Two CES component kinds; with no explicit values, ADMIN is 0 and SEARCH is 1.
 */
namespace Aldevel.Framework.Configuration
{
    public enum CesComponentType
    {
        ADMIN,
        SEARCH
    };
}
