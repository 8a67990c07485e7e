/*
 * Holds the constant base URL path string for the config service API routes.
 */
namespace Aldevel.Service.Api.ConfigService
{
  public static class RouteConstants
  {
    public const string BASE_PATH = "aldevel/api/config";
  }
}
