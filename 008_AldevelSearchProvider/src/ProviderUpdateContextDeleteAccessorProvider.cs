/*
 * Supplies IProviderUpdateContextDeleteAccessor instances through the object factory. The static
 * constructor registers the type handler once, before the first GetInstance call. Each GetInstance
 * then asks the factory for an instance, which the handler creates from the concrete type's
 * assembly-qualified name.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.ObjectFactory;
using Aldevel.Framework.ObjectFactory.TypeHandlers;
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider
{
  /// <summary>
  /// Gives the delete accessor of update contexts, which lives with the update context in the host-facing assembly.
  /// </summary>
  public static class ProviderUpdateContextDeleteAccessorProvider
  {
    /// <summary>
    /// Runs once per application domain, before the class is first used.
    /// </summary>
    static ProviderUpdateContextDeleteAccessorProvider()
    {
      ObjectFactory.Current.RegisterTypeHandler(new ProviderUpdateContextDeleteAccessorTypeHandler());
    }

    public static IProviderUpdateContextDeleteAccessor GetInstance()
    {
      return ObjectFactory.Current.CreateInstance<IProviderUpdateContextDeleteAccessor>();
    }
  }

  public class ProviderUpdateContextDeleteAccessorTypeHandler : BaseCreateInstanceTypeHandler<IProviderUpdateContextDeleteAccessor>
  {
    public ProviderUpdateContextDeleteAccessorTypeHandler() : base(new AldevelReflectionFactory())
    {
    }

    public override IProviderUpdateContextDeleteAccessor CreateInstance(Framework.Compatibility.ISitecoreFeaturesResolver p_SitecoreFeaturesResolver, object[] p_Arguments)
    {
      Precondition.NotNull(p_SitecoreFeaturesResolver, () => p_SitecoreFeaturesResolver);
      // The features resolver must not be null, but it does not influence which type is created.
      return CreateSpecificTypeInstance("Aldevel.SearchProvider.ProviderUpdateContextDeleteAccessor, Aldevel.SearchProvider");
    }
  }
}
