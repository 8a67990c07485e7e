/*
 * Contract for wrapping Swashbuckle's docs and UI config objects in the ISwaggerDocsConfig and
 * ISwaggerUiConfig interfaces.
 */
using Swashbuckle.Application;

namespace Aldevel.Service.Api.Framework.Swagger.Wrappers
{
  public interface ISwaggerConfigFactory
  {
    ISwaggerDocsConfig CreateSwaggerDocsConfig(SwaggerDocsConfig p_SwaggerDocsConfig);

    ISwaggerUiConfig CreateSwaggerUiConfig(SwaggerUiConfig p_SwaggerUiConfig);
  }
}
