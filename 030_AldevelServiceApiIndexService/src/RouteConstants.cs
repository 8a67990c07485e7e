/*
 * Holds the base path constant for the index service API.
 */
namespace Aldevel.Service.Api.IndexService
{
    public static class RouteConstants
    {
        public const string BASE_PATH = "aldevel/api/index";
    }
}
