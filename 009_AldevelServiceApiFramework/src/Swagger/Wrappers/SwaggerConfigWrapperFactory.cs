/*
 * Wraps the Swashbuckle document and UI configuration objects in the framework's interfaces, so
 * callers can set up Swagger against abstractions. Each method rejects a null argument and returns
 * a new wrapper around the object it was given.
 */
using System.Web.Http.Description;

using Aldevel.Framework.CNL;

using Swashbuckle.Application;
using Swashbuckle.Swagger;

namespace Aldevel.Service.Api.Framework.Swagger.Wrappers
{
    public class SwaggerConfigWrapperFactory : ISwaggerConfigFactory
    {
        public ISwaggerDocsConfig CreateSwaggerDocsConfig(SwaggerDocsConfig p_SwaggerDocsConfig)
        {
            Precondition.NotNull(p_SwaggerDocsConfig, () => p_SwaggerDocsConfig);

            return new SwaggerDocsConfigWrapper(p_SwaggerDocsConfig);
        }

        public ISwaggerUiConfig CreateSwaggerUiConfig(SwaggerUiConfig p_SwaggerUiConfig)
        {
            Precondition.NotNull(p_SwaggerUiConfig, () => p_SwaggerUiConfig);

            return new SwaggerUiConfigWrapper(p_SwaggerUiConfig);
        }
    }
}
