/*
 * Contract for combining a base path with controller and method metadata into one
 * RouteInformation.
 */
using Aldevel.Service.Api.Framework.Routes.Metadata.Models;

namespace Aldevel.Service.Api.Framework.Routes.Builders
{
  public interface IRouteInformationBuilder
  {
    RouteInformation Build(string p_BasePath, ControllerMetadata p_ControllerMetadata, MethodMetadata p_MethodMetadata);
  }
}
