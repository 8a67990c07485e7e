/*
 * Contract for setting up Swagger: documentation settings from base info and an assembly through
 * the docs config wrapper, and UI settings through the UI config wrapper.
 */
using Aldevel.Framework.Utils;
using Aldevel.Service.Api.Framework.Swagger.Models;
using Aldevel.Service.Api.Framework.Swagger.Wrappers;

namespace Aldevel.Service.Api.Framework.Swagger.Configurators
{
  public interface ISwaggerConfigurator
  {
    void ConfigureDocs(SwaggerBaseInfo p_SwaggerBaseInfo, IAssembly p_Assembly, ISwaggerDocsConfig p_SwaggerConfig);

    void ConfigureUi(ISwaggerUiConfig p_SwaggerUiConfig);
  }
}
