/*
 * Collects route information for the API. Retrieve takes each controller found in the assembly and
 * reads its metadata and action methods. The route builder then produces one route per method,
 * which is copied with the controller name taken from the class. The injected retrievers and
 * builder do the reflection; this class combines their results with the base path.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Reflection;
using Aldevel.Framework.Utils;
using Aldevel.Service.Api.Framework.Routes.Builders;
using Aldevel.Service.Api.Framework.Routes.Metadata.Models;
using Aldevel.Service.Api.Framework.Routes.Metadata.Retrievers;

namespace Aldevel.Service.Api.Framework.Routes.Retrievers
{
  /// <summary>
  /// One route per action of each controller the controllers retriever finds. A versioned controller's
  /// routes sit under "{base path}/{version}" (e.g. "aldevel/api/index/v1/fields"), and each route
  /// names the controller class itself (FieldsV1Controller gives "FieldsV1").
  /// </summary>
  public class RoutesInformationRetriever : IRoutesInformationRetriever
  {
    private const string CONTROLLER_SUFFIX = "Controller";

    private readonly IControllersRetriever m_ControllersRetriever;
    private readonly IControllerMetadataRetriever m_ControllerMetadataRetriever;
    private readonly IMethodInfosRetriever m_MethodInfosRetriever;
    private readonly IMethodMetadataRetriever m_MethodMetadataRetriever;
    private readonly IRouteInformationBuilder m_RouteInformationBuilder;

    /// <summary>
    /// The public constructor needs only the controller retrievers and creates the method
    /// retrievers and the route builder itself.
    /// </summary>
    public RoutesInformationRetriever(IControllersRetriever p_ControllersRetriever, IControllerMetadataRetriever p_ControllerMetadataRetriever)
      : this(p_ControllersRetriever, p_ControllerMetadataRetriever, new MethodInfosRetriever(), new MethodMetadataRetriever(), new RouteInformationBuilder())
    {
    }

    internal RoutesInformationRetriever(IControllersRetriever p_ControllersRetriever, IControllerMetadataRetriever p_ControllerMetadataRetriever,
      IMethodInfosRetriever p_MethodInfosRetriever, IMethodMetadataRetriever p_MethodMetadataRetriever, IRouteInformationBuilder p_RouteInformationBuilder)
    {
      Precondition.NotNull(p_ControllersRetriever, () => p_ControllersRetriever);
      Precondition.NotNull(p_ControllerMetadataRetriever, () => p_ControllerMetadataRetriever);
      Precondition.NotNull(p_MethodInfosRetriever, () => p_MethodInfosRetriever);
      Precondition.NotNull(p_MethodMetadataRetriever, () => p_MethodMetadataRetriever);
      Precondition.NotNull(p_RouteInformationBuilder, () => p_RouteInformationBuilder);

      m_ControllersRetriever = p_ControllersRetriever;
      m_ControllerMetadataRetriever = p_ControllerMetadataRetriever;
      m_MethodInfosRetriever = p_MethodInfosRetriever;
      m_MethodMetadataRetriever = p_MethodMetadataRetriever;
      m_RouteInformationBuilder = p_RouteInformationBuilder;
    }

    public IEnumerable<RouteInformation> Retrieve(string p_BasePath, IAssembly p_Assembly)
    {
      Precondition.NotEmpty(p_BasePath, () => p_BasePath);
      Precondition.NotNull(p_Assembly, () => p_Assembly);

      // ToList runs the whole chain at once, so an error from any controller surfaces from
      // Retrieve and not when the routes are enumerated later.
      return m_ControllersRetriever.Retrieve(p_Assembly).SelectMany(p_Controller => RetrieveControllerRoutes(p_BasePath, p_Controller)).ToList();
    }

    private IEnumerable<RouteInformation> RetrieveControllerRoutes(string p_BasePath, IType p_Controller)
    {
      ControllerMetadata controllerMetadata = m_ControllerMetadataRetriever.Retrieve(p_Controller);
      // For example, base path api with version v2 gives api/v2; without a version the base path
      // is used as is.
      string basePath = controllerMetadata.HasVersion() ? p_BasePath + "/" + controllerMetadata.Version : p_BasePath;
      // Requires the class name to end with Controller, because the last ten characters are cut
      // without checking. SearchController (16 characters) gives Search, and a name shorter than
      // ten characters throws from Substring.
      string controllerName = p_Controller.Name.Substring(0, p_Controller.Name.Length - CONTROLLER_SUFFIX.Length);

      // For each method, its metadata is read and the builder makes the route from the versioned
      // base path and the controller metadata. The result is then copied, keeping name, verb,
      // path, action and security but replacing the controller with the class-derived name.
      return m_MethodInfosRetriever.Retrieve(p_Controller)
        .Select(p_Method => m_RouteInformationBuilder.Build(basePath, controllerMetadata, m_MethodMetadataRetriever.Retrieve(p_Method)))
        .Select(p_Route => new RouteInformation(p_Route.Name, p_Route.HttpVerb, p_Route.Path, controllerName, p_Route.Action, p_Route.IsSecured))
        .ToList();
    }
  }
}
