using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Aldevel.Service.Api.Framework.Routes.Builders;

namespace Aldevel.Service.Api.Framework.MessageHandlers
{
  /// <summary>
  /// Routes registered without security go straight to their controller.
  /// </summary>
  public class DefaultDelegatingHandlerProvider : IDelegatingHandlerProvider
  {
    public IEnumerable<DelegatingHandler> Provide(RouteInformation p_RouteInformation)
    {
      return Enumerable.Empty<DelegatingHandler>();
    }
  }
}
