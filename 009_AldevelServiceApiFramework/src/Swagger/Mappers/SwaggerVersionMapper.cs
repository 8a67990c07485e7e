/*
 * Turns an API version and shared Swagger info into a Swagger version entry holding a URL segment
 * and a display title, with the beta version number labelled "beta" in both.
 */
using Aldevel.Framework.CNL;
using Aldevel.Service.Api.Framework.Swagger.Models;
using Aldevel.Service.Api.Framework.Version;

namespace Aldevel.Service.Api.Framework.Swagger.Mappers
{
    public class SwaggerVersionMapper : ISwaggerVersionMapper
    {
        public SwaggerVersion Map(ApiVersion p_ApiVersion, SwaggerBaseInfo p_SwaggerBaseInfo)
        {
            Precondition.NotNull(p_ApiVersion, () => p_ApiVersion);
            Precondition.NotNull(p_SwaggerBaseInfo, () => p_SwaggerBaseInfo);

            string name = p_ApiVersion.Version.ToString();
            // For example, version 2 gives name "2" and url "v2".
            string url = string.Format("v{0}", name);
            if (p_ApiVersion.Version == ApiVersionConstants.BETA_VERSION_NUMERIC_VALUE)
            {
                name = "beta";
                url = "beta";
            }
            // With title "Orders" and version 2 this yields "Orders (version 2)".
            string title = string.Format("{0} (version {1})", p_SwaggerBaseInfo.Title, name);
            return new SwaggerVersion(url, title);
        }
    }
}
