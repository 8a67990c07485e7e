/*
 * Builds Web API route templates under a base path: one for the generated Swagger document per API
 * version, and one for the UI assets.
 */
using Aldevel.Framework.CNL;

namespace Aldevel.Service.Api.Framework.Swagger.Routes
{
    public class SwaggerRouteBuilder : ISwaggerRouteBuilder
    {
        public string BuildDocsRoute(string p_ApiBasePath)
        {
            Precondition.NotEmpty(p_ApiBasePath, () => p_ApiBasePath);

            // Doubled braces escape string.Format, so "api" gives "api/{apiVersion}/docs".
            return string.Format("{0}/{{apiVersion}}/docs", p_ApiBasePath);
        }

        public string BuildUiRoute(string p_ApiBasePath)
        {
            Precondition.NotEmpty(p_ApiBasePath, () => p_ApiBasePath);

            // The catch-all {*assetPath} also captures nested asset paths such as "lib/x.js".
            return string.Format("{0}/docs/{{*assetPath}}", p_ApiBasePath);
        }
    }
}
