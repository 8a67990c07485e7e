/*
 * Contract for registering Swagger for an assembly's API into an HTTP configuration, using the
 * given Swagger base info.
 */
using Aldevel.Framework.Utils;
using Aldevel.Service.Api.Framework.Swagger.Models;
using Aldevel.Service.Api.Framework.Wrappers;

namespace Aldevel.Service.Api.Framework.Swagger.Registerers
{
  public interface ISwaggerRegisterer
  {
    void Register(SwaggerBaseInfo p_SwaggerBaseInfo, IAssembly p_Assembly, IHttpConfiguration p_HttpConfig);
  }
}
