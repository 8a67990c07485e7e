/*
 * Passes Swagger UI settings on to a wrapped Swashbuckle SwaggerUiConfig. Only the constructor and
 * InjectJavaScript check their arguments; the other calls simply forward.
 */
using System.Reflection;

using Aldevel.Framework.CNL;

using Swashbuckle.Application;

namespace Aldevel.Service.Api.Framework.Swagger.Wrappers
{
    public class SwaggerUiConfigWrapper : ISwaggerUiConfig
    {
        private readonly SwaggerUiConfig m_SwaggerUiConfig;

        public SwaggerUiConfigWrapper(SwaggerUiConfig p_SwaggerUiConfig)
        {
            Precondition.NotNull(p_SwaggerUiConfig, () => p_SwaggerUiConfig);

            m_SwaggerUiConfig = p_SwaggerUiConfig;
        }

        public void DocExpansion(DocExpansion p_DocExpansion)
        {
            m_SwaggerUiConfig.DocExpansion(p_DocExpansion);
        }

        public void EnableDiscoveryUrlSelector()
        {
            m_SwaggerUiConfig.EnableDiscoveryUrlSelector();
        }

        public void DisableValidator()
        {
            m_SwaggerUiConfig.DisableValidator();
        }

        /// <summary>
        /// The resource is looked up by name among the given assembly's embedded resources.
        /// p_IsTemplate is false by default and is passed on to Swashbuckle unchanged.
        /// </summary>
        public void InjectJavaScript(Assembly p_Assembly, string p_ResourceName, bool p_IsTemplate = false)
        {
            Precondition.NotNull(p_Assembly, () => p_Assembly);
            Precondition.NotEmpty(p_ResourceName, () => p_ResourceName);

            m_SwaggerUiConfig.InjectJavaScript(p_Assembly, p_ResourceName, p_IsTemplate);
        }
    }
}
