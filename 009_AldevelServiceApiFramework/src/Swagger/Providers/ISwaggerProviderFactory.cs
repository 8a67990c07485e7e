/*
 * Contract for wrapping an existing Swagger provider into a new one for a named API.
 */
using Swashbuckle.Swagger;

namespace Aldevel.Service.Api.Framework.Swagger.Providers
{
  public interface ISwaggerProviderFactory
  {
    ISwaggerProvider CreateSwaggerProvider(string p_ApiName, ISwaggerProvider p_SwaggerProvider);
  }
}
