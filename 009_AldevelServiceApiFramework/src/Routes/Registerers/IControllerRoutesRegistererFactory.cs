/*
 * Contract for building a controller routes registerer that is given a permissions validator.
 */
using Aldevel.Service.Api.Framework.Security;

namespace Aldevel.Service.Api.Framework.Routes.Registerers
{
  public interface IControllerRoutesRegistererFactory
  {
    IControllerRoutesRegisterer CreateSecuredControllerRoutesRegisterer(IPermissionsValidator p_PermissionsValidator);
  }
}
