/*
 * Contract that returns the delegating message handlers for a given route's information.
 */
using System.Collections.Generic;
using System.Net.Http;
using Aldevel.Service.Api.Framework.Routes.Builders;

namespace Aldevel.Service.Api.Framework.MessageHandlers
{
  public interface IDelegatingHandlerProvider
  {
    IEnumerable<DelegatingHandler> Provide(RouteInformation p_RouteInformation);
  }
}
