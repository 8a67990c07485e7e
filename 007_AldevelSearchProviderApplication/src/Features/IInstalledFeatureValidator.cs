/*
 * Reports a feature's name and whether that feature is installed.
 */
namespace Aldevel.SearchProvider.Applications.Features
{
    public interface IInstalledFeatureValidator
    {
        string FeatureName { get; }

        bool IsFeatureInstalled();
    }
}
