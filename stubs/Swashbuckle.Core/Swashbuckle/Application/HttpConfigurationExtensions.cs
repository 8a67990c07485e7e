// Stand-in for Swashbuckle's Swashbuckle.Application.HttpConfigurationExtensions: EnableSwagger maps the route that serves the Swagger document.
using System;
using System.Web.Http;

namespace Swashbuckle.Application
{
    public static class HttpConfigurationExtensions
    {
        public static SwaggerEnabledConfiguration EnableSwagger(this HttpConfiguration httpConfig, string routeTemplate, Action<SwaggerDocsConfig> configure = null)
        {
            var docsConfig = new SwaggerDocsConfig();
            configure?.Invoke(docsConfig);
            // Maps the route with no constraints, unlike Swashbuckle, which requires a non-empty
            // apiVersion value.
            httpConfig.Routes.MapHttpRoute("swagger_docs " + routeTemplate, routeTemplate, null, null, new SwaggerDocsHandler(docsConfig, httpConfig));
            return new SwaggerEnabledConfiguration(httpConfig, docsConfig, routeTemplate);
        }
    }
}
