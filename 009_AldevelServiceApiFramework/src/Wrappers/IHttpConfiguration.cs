/*
 * Wraps a Web API HttpConfiguration and its route table behind an interface, and enables Swagger
 * under a route template.
 */
using System;
using System.Web.Http;
using Aldevel.Service.Api.Framework.Swagger.Wrappers;
using Swashbuckle.Application;

namespace Aldevel.Service.Api.Framework.Wrappers
{
  public interface IHttpConfiguration
  {
    HttpConfiguration Configuration { get; }
    HttpRouteCollection Routes { get; }

    ISwaggerEnabledConfiguration EnableSwagger(string p_RouteTemplate, Action<SwaggerDocsConfig> p_Configure = null);
  }
}
