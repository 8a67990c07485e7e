/*
 * Gives the Aldevel for Sitecore version both as a System.Version and as a string.
 */
namespace Aldevel.Framework.Compatibility
{
    public interface IAldevelForSitecoreVersionResolver
    {
        string GetAldevelForSitecoreVersionAsString();

        System.Version AldevelForSitecoreVersion { get; }
    }
}
