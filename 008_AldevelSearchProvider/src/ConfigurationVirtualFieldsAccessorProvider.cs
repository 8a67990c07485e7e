using Aldevel.Framework.CNL;
using Aldevel.Framework.ObjectFactory;
using Aldevel.Framework.ObjectFactory.TypeHandlers;
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider
{
  /// <summary>
  /// Provides the current IConfigurationVirtualFieldsAccessor instance.
  /// </summary>
  public static class ConfigurationVirtualFieldsAccessorProvider
  {
    /// <summary>
    /// The type handler is registered once, when the class is first touched, so it must be in place
    /// before the first GetInstance call creates an accessor.
    /// </summary>
    static ConfigurationVirtualFieldsAccessorProvider()
    {
      ObjectFactory.Current.RegisterTypeHandler(new ConfigurationVirtualFieldsAccessorProviderTypeHandler());
    }

    /// <summary>
    /// Gets the current IConfigurationVirtualFieldsAccessor instance.
    /// </summary>
    /// <returns>The current IConfigurationVirtualFieldsAccessor instance.</returns>
    public static IConfigurationVirtualFieldsAccessor GetInstance()
    {
      return GetInstance(ObjectFactory.Current);
    }

    /// <summary>
    /// Gets the current IConfigurationVirtualFieldsAccessor instance.
    /// </summary>
    /// <param name="p_ObjectFactory">The instance of the object factory to use.</param>
    /// <returns>The current IConfigurationVirtualFieldsAccessor instance.</returns>
    public static IConfigurationVirtualFieldsAccessor GetInstance(IObjectFactory p_ObjectFactory)
    {
      // Any object factory may be passed in, but the result depends on that factory having a
      // handler for the interface.
      Precondition.NotNull(p_ObjectFactory, () => p_ObjectFactory);
      return p_ObjectFactory.CreateInstance<IConfigurationVirtualFieldsAccessor>();
    }
  }

  /// <summary>
  /// A type handler providing used to provide the correct IConfigurationVirtualFieldsAccessor instance.
  /// </summary>
  public class ConfigurationVirtualFieldsAccessorProviderTypeHandler : BaseCreateInstanceTypeHandler<IConfigurationVirtualFieldsAccessor>
  {
    public ConfigurationVirtualFieldsAccessorProviderTypeHandler() : base(new AldevelReflectionFactory())
    {
    }

    internal ConfigurationVirtualFieldsAccessorProviderTypeHandler(IAldevelReflectionFactory p_ReflectionFactory) : base(p_ReflectionFactory)
    {
    }

    /// <summary>
    /// Creates the properly typed instance of the provider.
    /// </summary>
    /// <param name="p_SitecoreFeaturesResolver">The sitecore features resolver.</param>
    /// <param name="p_Arguments">No arguments for this instance.</param>
    /// <returns>The properly typed instance of the provider.</returns>
    public override IConfigurationVirtualFieldsAccessor CreateInstance(Framework.Compatibility.ISitecoreFeaturesResolver p_SitecoreFeaturesResolver, object[] p_Arguments)
    {
      Precondition.NotNull(p_SitecoreFeaturesResolver, () => p_SitecoreFeaturesResolver);
      // The feature check picks which assembly supplies the accessor; both branches name the same
      // type, so only the assembly part of the name differs.
      if (p_SitecoreFeaturesResolver.SupportIndexConfigurationVirtualFieldsProperty())
      {
        // The type name string must match the assembly-qualified name exactly, since the type is
        // resolved by reflection at run time.
        return CreateSpecificTypeInstance("Aldevel.SearchProvider.ConfigurationVirtualFieldsAccessor, Aldevel.SearchProvider");
      }

      return CreateSpecificTypeInstance("Aldevel.SearchProvider.ConfigurationVirtualFieldsAccessor, Aldevel.SearchProviderBase");
    }
  }
}
