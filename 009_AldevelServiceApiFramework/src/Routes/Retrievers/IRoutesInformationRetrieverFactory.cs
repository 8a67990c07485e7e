/*
 * Contract for creating route information retrievers, either versioned or plain.
 */
namespace Aldevel.Service.Api.Framework.Routes.Retrievers
{
  public interface IRoutesInformationRetrieverFactory
  {
    IRoutesInformationRetriever CreateVersionedRoutesInformationRetriever();

    IRoutesInformationRetriever CreatesRoutesInformationRetriever();
  }
}
