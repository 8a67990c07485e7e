/*
 * Contract for turning an API version plus Swagger base info into a SwaggerVersion model.
 */
using Aldevel.Service.Api.Framework.Swagger.Models;
using Aldevel.Service.Api.Framework.Version;

namespace Aldevel.Service.Api.Framework.Swagger.Mappers
{
  public interface ISwaggerVersionMapper
  {
    SwaggerVersion Map(ApiVersion p_ApiVersion, SwaggerBaseInfo p_SwaggerBaseInfo);
  }
}
