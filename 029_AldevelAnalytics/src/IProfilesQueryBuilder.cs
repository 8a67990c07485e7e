/*
 * Produces a profiles query as a string.
 */
namespace Aldevel.Analytics
{
    public interface IProfilesQueryBuilder
    {
        string BuildProfilesQuery();
    }
}
