/*
 * Builds the registerer chain for secured controllers: the permissions validator feeds a
 * SecuredDelegatingHandlerProvider, which feeds a RouteRegisterer wrapped in a
 * ControllerRoutesRegisterer. Each call creates a new chain.
 */
using Aldevel.Service.Api.Framework.MessageHandlers;
using Aldevel.Service.Api.Framework.Security;
using System.Web.Http;

#pragma warning disable 1591

namespace Aldevel.Service.Api.Framework.Routes.Registerers
{
  public class ControllerRoutesRegistererFactory : IControllerRoutesRegistererFactory
  {
    public IControllerRoutesRegisterer CreateSecuredControllerRoutesRegisterer(IPermissionsValidator p_PermissionsValidator)
    {
      return new ControllerRoutesRegisterer(new RouteRegisterer(new SecuredDelegatingHandlerProvider(p_PermissionsValidator)));
    }
  }
}
