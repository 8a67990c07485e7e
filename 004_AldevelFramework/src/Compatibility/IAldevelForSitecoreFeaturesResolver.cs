/*
 * Reports whether Aldevel is enabled overall, in the cloud, or on premise.
 */
namespace Aldevel.Framework.Compatibility
{
    public interface IAldevelForSitecoreFeaturesResolver
    {
        bool IsCloudEnabled();
        bool IsOnPremiseEnabled();
        bool IsEnabled();
    }
}
