/*
 * Supplies the computed-index-field accessor through the object factory. The static class
 * registers a type handler with the current factory, and GetInstance asks a factory to create the
 * interface. The handler then picks the concrete type by assembly-qualified name. The choice
 * depends on whether the Sitecore features resolver reports support for adding computed index
 * fields on document options.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.ObjectFactory;
using Aldevel.Framework.ObjectFactory.TypeHandlers;
using Aldevel.Framework.Utils;

namespace Aldevel.Framework.Configuration
{
  public static class AddComputedIndexFieldAccessorProvider
  {
    /// <summary>
    /// A static constructor runs before the class's first static member is used, so the handler is
    /// registered before any GetInstance call reaches the factory.
    /// </summary>
    static AddComputedIndexFieldAccessorProvider()
    {
      Aldevel.Framework.ObjectFactory.ObjectFactory.Current.RegisterTypeHandler(new AddComputedIndexFieldAccessorProviderTypeHandler());
    }

    public static IAddComputedIndexFieldAccessor GetInstance()
    {
        return GetInstance(Aldevel.Framework.ObjectFactory.ObjectFactory.Current);
    }

    /// <summary>
    /// The parameterless overload passes ObjectFactory.Current, which is the factory the static
    /// constructor registered the handler with.
    /// </summary>
    public static IAddComputedIndexFieldAccessor GetInstance(IObjectFactory p_ObjectFactory)
    {
        Precondition.NotNull(p_ObjectFactory, () => p_ObjectFactory);

        return p_ObjectFactory.CreateInstance<IAddComputedIndexFieldAccessor>();
    }
  }

    public class AddComputedIndexFieldAccessorProviderTypeHandler : BaseCreateInstanceTypeHandler<IAddComputedIndexFieldAccessor>
    {

        public AddComputedIndexFieldAccessorProviderTypeHandler() : 
            this(new AldevelReflectionFactory())
        {
        }

        internal AddComputedIndexFieldAccessorProviderTypeHandler(IAldevelReflectionFactory p_ReflectionFactory) : 
            base(p_ReflectionFactory)
        {
        }

        public override IAddComputedIndexFieldAccessor CreateInstance(Compatibility.ISitecoreFeaturesResolver p_SitecoreFeaturesResolver, object[] p_Arguments)
        {
            Precondition.NotNull(p_SitecoreFeaturesResolver, () => p_SitecoreFeaturesResolver);

            // Without the feature, the framework's own accessor type is loaded. With it, the
            // accessor from the search provider assembly is used. Either way the caller's
            // arguments are passed on unchanged.
            if (!p_SitecoreFeaturesResolver.SupportAddComputedIndexFieldOnDocumentOptions())
            {
                return CreateSpecificTypeInstance("Aldevel.Framework.Configuration.AddComputedIndexFieldAccessor, Aldevel.Framework", p_Arguments);
            }

            return CreateSpecificTypeInstance("Aldevel.SearchProvider.AddComputedIndexFieldAccessor, Aldevel.SearchProvider", p_Arguments);
        }
    }
}
