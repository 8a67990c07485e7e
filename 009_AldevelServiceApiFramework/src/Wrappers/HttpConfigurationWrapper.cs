/*
 * Wraps a Web API HttpConfiguration behind an interface. It exposes the raw configuration and its
 * routes, and enables Swagger on it.
 */
using System;
using System.Web.Http;

using Aldevel.Framework.CNL;
using Aldevel.Service.Api.Framework.Swagger.Wrappers;

using Swashbuckle.Application;

namespace Aldevel.Service.Api.Framework.Wrappers
{
    public class HttpConfigurationWrapper : IHttpConfiguration
    {
        private readonly HttpConfiguration m_HttpConfiguration;

        /// <summary>
        /// Returns the wrapped object itself, for callers that need members the interface does not
        /// offer.
        /// </summary>
        public HttpConfiguration Configuration
        {
            get { return m_HttpConfiguration; }
        }

        public HttpRouteCollection Routes
        {
            get { return m_HttpConfiguration.Routes; }
        }

        public HttpConfigurationWrapper(HttpConfiguration p_HttpConfiguration)
        {
            Precondition.NotNull(p_HttpConfiguration, () => p_HttpConfiguration);

            m_HttpConfiguration = p_HttpConfiguration;
        }

        /// <summary>
        /// Calls Swashbuckle's EnableSwagger extension with a non-empty template, such as one from
        /// SwaggerRouteBuilder.BuildDocsRoute. It wraps the result so the UI can then be enabled.
        /// </summary>
        public ISwaggerEnabledConfiguration EnableSwagger(string p_RouteTemplate, Action<SwaggerDocsConfig> p_Configure = null)
        {
            Precondition.NotEmpty(p_RouteTemplate, () => p_RouteTemplate);

            return new SwaggerEnabledConfigurationWrapper(m_HttpConfiguration.EnableSwagger(p_RouteTemplate, p_Configure));
        }
    }
}
