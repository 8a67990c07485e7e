/*
 * Registers the routes found in an assembly under a base path into a Web API configuration. A
 * factory supplies two route-information retrievers, one for versioned routes and one for plain
 * routes. Each route that either retriever returns is handed in turn to a single route registerer.
 * The versioned retriever runs first, so its routes are added to the route table before the plain
 * ones.
 */
using System.Web.Http;

using Aldevel.Framework.Collections;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.Service.Api.Framework.Routes.Builders;
using Aldevel.Service.Api.Framework.Routes.Retrievers;
using Aldevel.Service.Api.Framework.Wrappers;

namespace Aldevel.Service.Api.Framework.Routes.Registerers
{
  public class ControllerRoutesRegisterer : IControllerRoutesRegisterer
  {
    private readonly IRoutesInformationRetrieverFactory m_RoutesInformationRetrieverFactory;
    private readonly IRouteRegisterer m_RouteRegisterer;

    public ControllerRoutesRegisterer()
      : this(new RoutesInformationRetrieverFactory(), new RouteRegisterer())
    {
    }

    /// <summary>
    /// Lets callers supply their own route registerer, such as one built with a custom delegating
    /// handler provider, while keeping the default retriever factory.
    /// </summary>
    public ControllerRoutesRegisterer(IRouteRegisterer p_RouteRegisterer)
      : this(new RoutesInformationRetrieverFactory(), p_RouteRegisterer)
    {
    }

    internal ControllerRoutesRegisterer(IRoutesInformationRetrieverFactory p_RoutesInformationRetrieverFactory, IRouteRegisterer p_RouteRegisterer)
    {
      Precondition.NotNull(p_RoutesInformationRetrieverFactory, () => p_RoutesInformationRetrieverFactory);
      Precondition.NotNull(p_RouteRegisterer, () => p_RouteRegisterer);

      m_RoutesInformationRetrieverFactory = p_RoutesInformationRetrieverFactory;
      m_RouteRegisterer = p_RouteRegisterer;
    }

    public void Register(string p_BasePath, IAssembly p_Assembly, IHttpConfiguration p_Configuration)
    {
      // The base path must be non-empty, not just non-null, because both retrievers receive it
      // unchanged.
      Precondition.NotEmpty(p_BasePath, () => p_BasePath);
      Precondition.NotNull(p_Assembly, () => p_Assembly);
      Precondition.NotNull(p_Configuration, () => p_Configuration);

      IRoutesInformationRetriever versionedRoutesInformationRetriever = m_RoutesInformationRetrieverFactory.CreateVersionedRoutesInformationRetriever();
      IRoutesInformationRetriever routesInformationRetriever = m_RoutesInformationRetrieverFactory.CreatesRoutesInformationRetriever();

      // Both passes share the same base path, assembly and configuration; only the retriever
      // differs between them.
      RegisterRoutes(versionedRoutesInformationRetriever, p_BasePath, p_Assembly, p_Configuration);
      RegisterRoutes(routesInformationRetriever, p_BasePath, p_Assembly, p_Configuration);
    }

    private void RegisterRoutes(IRoutesInformationRetriever p_RoutesInformationRetriever, string p_BasePath, IAssembly p_Assembly, IHttpConfiguration p_Configuration)
    {
      // Routes are registered one at a time as the retriever's sequence is enumerated, so if one
      // route fails, the routes before it are already in the configuration.
      p_RoutesInformationRetriever.Retrieve(p_BasePath, p_Assembly).ForEach(p_Route => m_RouteRegisterer.Register(p_Route, p_Configuration));
    }
  }
}
