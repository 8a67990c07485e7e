/*
 * Exposes the virtual field processor map of a provider index configuration through an interface,
 * after checking the configuration with Precondition.NotNull.
 */
using Aldevel.Framework.CNL;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider
{
    public class ConfigurationVirtualFieldsAccessor : IConfigurationVirtualFieldsAccessor
    {
        public VirtualFieldProcessorMap Get(ProviderIndexConfiguration p_Configuration)
        {
            Precondition.NotNull(p_Configuration, () => () => p_Configuration);

            return p_Configuration.VirtualFields;
        }
    }
}
