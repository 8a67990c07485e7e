/*
 * Turns controller and method metadata into a RouteInformation. The path joins the base path, the
 * controller's route prefix and the method's route, has its outer slashes trimmed, is checked by
 * the route syntax validator and is then lower-cased. The name is the HTTP verb followed by that
 * path. The controller comes from the name prefix, while the action, verb and secured flag come
 * from the method metadata.
 */
using Aldevel.Framework.CNL;
using System;
using System.Globalization;
using System.Net.Http;
using Aldevel.Service.Api.Framework.Routes.Exceptions;
using Aldevel.Service.Api.Framework.Routes.Metadata.Models;
using Aldevel.Service.Api.Framework.Routes.Validators;

namespace Aldevel.Service.Api.Framework.Routes.Builders
{
  public class RouteInformationBuilder : IRouteInformationBuilder
  {
    private readonly IRouteSyntaxValidator m_RouteSyntaxValidator;

    public RouteInformationBuilder() : this(new RouteSyntaxValidator()) { }

    /// <summary>
    /// The internal constructor takes any validator; the public one always uses
    /// RouteSyntaxValidator.
    /// </summary>
    internal RouteInformationBuilder(IRouteSyntaxValidator p_RouteSyntaxValidator)
    {
      Precondition.NotNull(p_RouteSyntaxValidator, () => () => p_RouteSyntaxValidator);

      m_RouteSyntaxValidator = p_RouteSyntaxValidator;
    }

    public RouteInformation Build(string p_BasePath, ControllerMetadata p_ControllerMetadata, MethodMetadata p_MethodMetadata)
    {
      Precondition.NotEmpty(p_BasePath, () => () => p_BasePath);
      Precondition.NotNull(p_ControllerMetadata, () => () => p_ControllerMetadata);
      Precondition.NotNull(p_MethodMetadata, () => () => p_MethodMetadata);

      // Lower-casing happens after validation and also affects route parameters. For example, base
      // "api", prefix "Orders" and route "{Id}" become "api/orders/{id}".
      var path = BuildRoutePath(p_BasePath, p_ControllerMetadata, p_MethodMetadata).ToLowerInvariant();
      var httpVerb = p_MethodMetadata.HttpVerb;

      // The name is built from the lower-cased path, so the example above gives "GET
      // api/orders/{id}".
      var name = BuildRouteName(httpVerb, path);

      var controller = p_ControllerMetadata.NamePrefix;
      var action = p_MethodMetadata.Name;
      var isSecured = p_MethodMetadata.IsSecured;

      return new RouteInformation(name, httpVerb, path, controller, action, isSecured);
    }

    private string BuildRoutePath(string p_BasePath, ControllerMetadata p_ControllerMetadata, MethodMetadata p_MethodMetadata)
    {
      var path = string.Format(CultureInfo.InvariantCulture, "{0}/{1}/{2}", p_BasePath, p_ControllerMetadata.AldevelRoutePrefix, p_MethodMetadata.AldevelRoute);
      // Only leading and trailing slashes are removed. An empty method route turns "api/orders/"
      // into "api/orders", but a slash run inside the path stays for the validator to judge.
      path = path.Trim('/');

      ValidateRoutePath(path);

      return path;
    }

    private void ValidateRoutePath(string p_Path)
    {
      if (!m_RouteSyntaxValidator.IsRouteValid(p_Path))
      {
        // An invalid path is never lower-cased, so the exception carries the path in its original
        // casing.
        throw new InvalidRoutePathException(p_Path);
      }
    }

    private string BuildRouteName(HttpMethod p_HttpVerb, string p_RoutePath)
    {
      return string.Format(CultureInfo.InvariantCulture, "{0} {1}", p_HttpVerb.ToString(), p_RoutePath);
    }
  }
}
