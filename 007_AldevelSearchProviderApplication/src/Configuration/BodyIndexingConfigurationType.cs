/*
 * Names body indexing choices for configuration: none or rich.
 */
namespace Aldevel.SearchProvider.Applications.Configuration
{
    public enum BodyIndexingConfigurationType
    {
        None,
        Rich
    }
}
