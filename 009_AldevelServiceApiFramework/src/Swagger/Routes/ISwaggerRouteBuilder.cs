/*
 * Contract for deriving the Swagger docs and UI routes from an API's base path.
 */
namespace Aldevel.Service.Api.Framework.Swagger.Routes
{
  public interface ISwaggerRouteBuilder
  {
    string BuildDocsRoute(string p_ApiBasePath);

    string BuildUiRoute(string p_ApiBasePath);
  }
}
