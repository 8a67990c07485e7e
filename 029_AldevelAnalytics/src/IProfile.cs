/*
 * Read-only names for an analytics profile and its matched pattern.
 */
namespace Aldevel.Analytics
{
    public interface IProfile
    {
        string PatternId { get; }

        string PatternName { get; }

        string ProfileName { get; }
    }
}
