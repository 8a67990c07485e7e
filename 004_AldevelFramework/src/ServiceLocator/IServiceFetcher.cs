/*
 * Resolves a service instance by its type parameter.
 */
namespace Aldevel.Framework.ServiceLocator
{
  public interface IServiceFetcher
  {
    T GetService<T>();
  }
}
