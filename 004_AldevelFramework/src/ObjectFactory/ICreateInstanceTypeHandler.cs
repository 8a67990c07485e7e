/*
 * Creates objects from an argument array with the help of a Sitecore features resolver. The
 * generic form is covariant in T, so a handler for a derived type can also be used where a handler
 * for its base type is expected.
 */
using Aldevel.Framework.Compatibility;

namespace Aldevel.Framework.ObjectFactory
{
  public interface ICreateInstanceTypeHandler
  {
    object CreateObjectInstance( ISitecoreFeaturesResolver p_SitecoreFeaturesResolver, object[] p_Arguments );
  }
  public interface ICreateInstanceTypeHandler<out T> : ICreateInstanceTypeHandler where T : class
  {
    T CreateInstance( ISitecoreFeaturesResolver p_SitecoreFeaturesResolver, object[] p_Arguments );
  }
}
