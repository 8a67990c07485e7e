// Stand-in for Swashbuckle's Swashbuckle.Application.SwaggerEnabledConfiguration: what EnableSwagger returns, to add the UI page route.
using System;
using System.Linq;
using System.Web.Http;

namespace Swashbuckle.Application
{
    public class SwaggerEnabledConfiguration
    {
        private const string DEFAULT_UI_ROUTE = "swagger/ui/{*assetPath}";
        private readonly HttpConfiguration m_HttpConfig;
        private readonly SwaggerDocsConfig m_DocsConfig;
        private readonly string m_DocsRouteTemplate;

        public SwaggerEnabledConfiguration(HttpConfiguration httpConfig, SwaggerDocsConfig docsConfig, string docsRouteTemplate)
        {
            m_HttpConfig = httpConfig;
            m_DocsConfig = docsConfig;
            m_DocsRouteTemplate = docsRouteTemplate;
        }

        public void EnableSwaggerUi(Action<SwaggerUiConfig> configure = null)
        {
            EnableSwaggerUi(DEFAULT_UI_ROUTE, configure);
        }

        public void EnableSwaggerUi(string routeTemplate, Action<SwaggerUiConfig> configure = null)
        {
            var uiConfig = new SwaggerUiConfig(m_DocsConfig.VersionNames.Select(version => m_DocsRouteTemplate.Replace("{apiVersion}", version)).ToList());
            configure?.Invoke(uiConfig);
            // Only the UI route is mapped here; for the default route Swashbuckle also maps a
            // "swagger" shortcut that redirects to the UI's index page.
            m_HttpConfig.Routes.MapHttpRoute("swagger_ui " + routeTemplate, routeTemplate, null, null, new SwaggerUiHandler(uiConfig, routeTemplate));
        }
    }
}
