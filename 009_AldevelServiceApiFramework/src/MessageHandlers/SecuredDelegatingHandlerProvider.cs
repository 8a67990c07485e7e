using System.Collections.Generic;
using System.Net.Http;
using Aldevel.Framework.CNL;
using Aldevel.Service.Api.Framework.Controllers;
using Aldevel.Service.Api.Framework.Routes.Builders;
using Aldevel.Service.Api.Framework.Security;

namespace Aldevel.Service.Api.Framework.MessageHandlers
{
  /// <summary>
  /// Puts a security check in front of each secured route (every route whose action is not NotSecured).
  /// </summary>
  public class SecuredDelegatingHandlerProvider : IDelegatingHandlerProvider
  {
    private readonly IPermissionsValidator m_PermissionsValidator;

    public SecuredDelegatingHandlerProvider(IPermissionsValidator p_PermissionsValidator)
    {
      Precondition.NotNull(p_PermissionsValidator, () => p_PermissionsValidator);

      m_PermissionsValidator = p_PermissionsValidator;
    }

    /// <summary>
    /// New handlers on each call: a handler belongs to one route's pipeline.
    /// </summary>
    public IEnumerable<DelegatingHandler> Provide(RouteInformation p_RouteInformation)
    {
      Precondition.NotNull(p_RouteInformation, () => p_RouteInformation);

      return p_RouteInformation.IsSecured
        ? new DelegatingHandler[] { new SecuredDelegatingHandler(new SecurityController(m_PermissionsValidator)) }
        : new DelegatingHandler[0];
    }
  }
}
