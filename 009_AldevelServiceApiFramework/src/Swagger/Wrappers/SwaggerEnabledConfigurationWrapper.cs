/*
 * Wraps the object returned by enabling Swagger, so the UI can be turned on through an interface.
 * The constructor rejects null; after that, both methods pass their arguments to Swashbuckle
 * unchanged.
 */
using System;

using Aldevel.Framework.CNL;

using Swashbuckle.Application;

namespace Aldevel.Service.Api.Framework.Swagger.Wrappers
{
    public class SwaggerEnabledConfigurationWrapper : ISwaggerEnabledConfiguration
    {
        private readonly SwaggerEnabledConfiguration m_SwaggerEnabledConfiguration;

        public SwaggerEnabledConfigurationWrapper(SwaggerEnabledConfiguration p_SwaggerEnabledConfiguration)
        {
            Precondition.NotNull(p_SwaggerEnabledConfiguration, () => p_SwaggerEnabledConfiguration);

            m_SwaggerEnabledConfiguration = p_SwaggerEnabledConfiguration;
        }

        /// <summary>
        /// No check on the callback: null is allowed and leaves the UI at its default settings.
        /// </summary>
        public void EnableSwaggerUi(Action<SwaggerUiConfig> p_Configure = null)
        {
            m_SwaggerEnabledConfiguration.EnableSwaggerUi(p_Configure);
        }

        /// <summary>
        /// The template path is passed through unchecked. It is the route template under which the
        /// UI is served.
        /// </summary>
        public void EnableSwaggerUi(string p_TemplatePath, Action<SwaggerUiConfig> p_Configure = null)
        {
            m_SwaggerEnabledConfiguration.EnableSwaggerUi(p_TemplatePath, p_Configure);
        }
    }
}
