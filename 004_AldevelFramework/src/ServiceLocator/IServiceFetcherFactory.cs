/*
 * Creates the service fetcher used to resolve services.
 */
namespace Aldevel.Framework.ServiceLocator
{
  public interface IServiceFetcherFactory
  {
    IServiceFetcher CreateServiceFetcher();
  }
}
