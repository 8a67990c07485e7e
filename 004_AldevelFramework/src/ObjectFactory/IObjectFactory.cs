/*
 * Creates instances of a class type from arguments and registers a creation handler for each type.
 */
namespace Aldevel.Framework.ObjectFactory
{
  public interface IObjectFactory
  {
    T CreateInstance<T>( params object[] p_Arguments ) where T : class;

    void RegisterTypeHandler<T>( ICreateInstanceTypeHandler<T> p_TypeHandler ) where T : class;
  }
}
