using Aldevel.Service.Api.Framework.Routes.Metadata.Retrievers;
using Aldevel.Service.Api.Framework.Routes.Metadata.Validators;

namespace Aldevel.Service.Api.Framework.Routes.Retrievers
{
  public class RoutesInformationRetrieverFactory : IRoutesInformationRetrieverFactory
  {
    /// <summary>
    /// Controllers deriving from AldevelVersionedController, with the version taken from their name and namespace.
    /// </summary>
    public IRoutesInformationRetriever CreateVersionedRoutesInformationRetriever()
    {
      return new RoutesInformationRetriever(new ControllersRetriever(new AldevelVersionedControllerValidator()), new VersionedControllerMetadataRetriever());
    }

    /// <summary>
    /// Controllers deriving from AldevelController.
    /// </summary>
    public IRoutesInformationRetriever CreatesRoutesInformationRetriever()
    {
      return new RoutesInformationRetriever(new ControllersRetriever(new AldevelControllerValidator()), new ControllerMetadataRetriever());
    }
  }
}
