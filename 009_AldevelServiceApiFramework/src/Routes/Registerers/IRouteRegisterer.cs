/*
 * Contract for adding a single route, described by RouteInformation, to an HTTP configuration.
 */
using Aldevel.Service.Api.Framework.Routes.Builders;
using Aldevel.Service.Api.Framework.Wrappers;

namespace Aldevel.Service.Api.Framework.Routes.Registerers
{
  public interface IRouteRegisterer
  {
    void Register(RouteInformation p_RouteInformation, IHttpConfiguration p_HttpConfiguration);
  }
}
