/*
 * Maps one RouteInformation into the Web API route table and gives it its own message handler. For
 * each route, the delegating handler provider chooses that route's handlers. The factory then
 * combines those handlers with the configuration into the handler that MapHttpRoute receives, so
 * each route can carry a different handler pipeline. The route's controller and action become
 * route defaults, and its HTTP verb becomes a constraint.
 */
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Routing;
using Aldevel.Framework.CNL;
using Aldevel.Service.Api.Framework.MessageHandlers;
using Aldevel.Service.Api.Framework.Routes.Builders;
using Aldevel.Service.Api.Framework.Wrappers;

namespace Aldevel.Service.Api.Framework.Routes.Registerers
{
  public class RouteRegisterer : IRouteRegisterer
  {
    private readonly IDelegatingHandlerProvider m_DelegatingHandlerProvider;
    private readonly IHttpMessageHandlerFactory m_HttpMessageHandlerFactory;

    public RouteRegisterer()
      : this(new DefaultDelegatingHandlerProvider(), new HttpMessageHandlerFactory())
    {
    }

    /// <summary>
    /// Keeps the default handler factory while letting callers choose which delegating handlers
    /// each route gets.
    /// </summary>
    public RouteRegisterer(IDelegatingHandlerProvider p_DelegatingHandlerProvider)
      : this(p_DelegatingHandlerProvider, new HttpMessageHandlerFactory())
    {
    }

    internal RouteRegisterer(IDelegatingHandlerProvider p_DelegatingHandlerProvider, IHttpMessageHandlerFactory p_HttpMessageHandlerFactory)
    {
      Precondition.NotNull(p_DelegatingHandlerProvider, () => p_DelegatingHandlerProvider);
      Precondition.NotNull(p_HttpMessageHandlerFactory, () => p_HttpMessageHandlerFactory);

      m_DelegatingHandlerProvider = p_DelegatingHandlerProvider;
      m_HttpMessageHandlerFactory = p_HttpMessageHandlerFactory;
    }

    public void Register(RouteInformation p_RouteInformation, IHttpConfiguration p_HttpConfiguration)
    {
      Precondition.NotNull(p_RouteInformation, () => p_RouteInformation);
      Precondition.NotNull(p_HttpConfiguration, () => p_HttpConfiguration);

      HttpMessageHandler messageHandler = CreateMessageHandler(p_RouteInformation, p_HttpConfiguration);
      // Controller and action are given as defaults, so the path itself need not contain them. The
      // httpMethod constraint makes the route match only its own verb, so a GET route does not
      // match a POST to the same path.
      p_HttpConfiguration.Routes.MapHttpRoute(p_RouteInformation.Name, p_RouteInformation.Path, new { controller = p_RouteInformation.Controller, action = p_RouteInformation.Action }, new { httpMethod = new HttpMethodConstraint(p_RouteInformation.HttpVerb) }, messageHandler);
    }

    private HttpMessageHandler CreateMessageHandler(RouteInformation p_RouteInformation, IHttpConfiguration p_HttpConfiguration)
    {
      // The provider is called once per route with that route's information, so one provider can
      // hand different handler sets to different routes.
      return m_HttpMessageHandlerFactory.Create(p_HttpConfiguration, m_DelegatingHandlerProvider.Provide(p_RouteInformation));
    }
  }
}
