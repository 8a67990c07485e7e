/*
 * Declares reading a VirtualFieldProcessorMap from a provider index configuration.
 */
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider
{
  public interface IConfigurationVirtualFieldsAccessor
  {
    VirtualFieldProcessorMap Get(ProviderIndexConfiguration p_Configuration);
  }
}
