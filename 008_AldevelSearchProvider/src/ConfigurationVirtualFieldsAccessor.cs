using Aldevel.Framework.CNL;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider
{
  /// <summary>
  /// Holds the Sitecore index configuration virtual field processor map.
  /// </summary>
  public class ConfigurationVirtualFieldsAccessor : IConfigurationVirtualFieldsAccessor
  {
    /// <summary>
    /// Retrieves the virtual fields map from the index configuration.
    /// </summary>
    /// <param name="p_Configuration">The Sitecore index configuration.</param>
    /// <returns>The configuration virtual fields map.</returns>
    public VirtualFieldProcessorMap Get(ProviderIndexConfiguration p_Configuration)
    {
      // Fails fast on a null configuration instead of returning a null map that would surface
      // later in field processing.
      Precondition.NotNull(p_Configuration, () => p_Configuration);

      // Returns the live map held by the configuration, so changes made through it affect the
      // configuration itself.
      return p_Configuration.VirtualFieldProcessors;
    }
  }
}
