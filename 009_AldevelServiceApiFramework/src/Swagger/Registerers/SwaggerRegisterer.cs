/*
 * Registers Swagger documentation and its UI on an HTTP configuration. Register builds the docs
 * and UI routes from the API base path and enables Swashbuckle with this framework's schema and
 * document filters. It then hands the docs and UI configurations, wrapped by the config factory,
 * to the configurator for the rest of the setup.
 */
using Aldevel.Framework.CNL;
using Aldevel.Service.Api.Framework.Swagger.Configurators;
using Aldevel.Service.Api.Framework.Swagger.DocumentFilters;
using Aldevel.Service.Api.Framework.Swagger.ModelFilters;
using Aldevel.Service.Api.Framework.Swagger.Models;
using Aldevel.Service.Api.Framework.Swagger.Routes;
using Aldevel.Service.Api.Framework.Swagger.Wrappers;
using Aldevel.Service.Api.Framework.Wrappers;
using Aldevel.Framework.Utils;

namespace Aldevel.Service.Api.Framework.Swagger.Registerers
{
    public class SwaggerRegisterer : ISwaggerRegisterer
    {
        private readonly ISwaggerRouteBuilder m_SwaggerRouteBuilder;
        private readonly ISwaggerConfigurator m_SwaggerConfigurator;
        private readonly ISwaggerConfigFactory m_SwaggerConfigFactory;


        /// <summary>
        /// Public constructor with the default route builder, configurator and config factory; the
        /// internal one takes other implementations.
        /// </summary>
        public SwaggerRegisterer() : this(new SwaggerRouteBuilder(), new SwaggerConfigurator(), new SwaggerConfigWrapperFactory())
        {
        }

        internal SwaggerRegisterer(ISwaggerRouteBuilder p_SwaggerRouteBuilder, ISwaggerConfigurator p_SwaggerConfigurator,
            ISwaggerConfigFactory p_SwaggerConfigFactory)
        {
            Precondition.NotNull(p_SwaggerRouteBuilder, () => p_SwaggerRouteBuilder);
            Precondition.NotNull(p_SwaggerConfigurator, () => p_SwaggerConfigurator);
            Precondition.NotNull(p_SwaggerConfigFactory, () => p_SwaggerConfigFactory);

            m_SwaggerRouteBuilder = p_SwaggerRouteBuilder;
            m_SwaggerConfigurator = p_SwaggerConfigurator;
            m_SwaggerConfigFactory = p_SwaggerConfigFactory;
        }

        #region ISwaggerRegisterer

        public void Register(SwaggerBaseInfo p_SwaggerBaseInfo, IAssembly p_Assembly, IHttpConfiguration p_HttpConfig)
        {
            Precondition.NotNull(p_SwaggerBaseInfo, () => p_SwaggerBaseInfo);
            Precondition.NotNull(p_Assembly, () => p_Assembly);
            Precondition.NotNull(p_HttpConfig, () => p_HttpConfig);

            string docsRoute = m_SwaggerRouteBuilder.BuildDocsRoute(p_SwaggerBaseInfo.ApiBasePath);
            string uiRoute = m_SwaggerRouteBuilder.BuildUiRoute(p_SwaggerBaseInfo.ApiBasePath);

            // The filters are added before ConfigureDocs, so the configurator receives a
            // configuration that already has them and can add more.
            p_HttpConfig.EnableSwagger(docsRoute, docConfig =>
            {
                docConfig.SchemaFilter<ExcludePropertiesFilter>();
                // PossibleValuesPropertiesFilter only touches properties still in the schema, so a
                // property that is both excluded and given possible values stays out.
                docConfig.SchemaFilter<PossibleValuesPropertiesFilter>();
                docConfig.DocumentFilter<ExcludeMethodsFilter>();
                m_SwaggerConfigurator.ConfigureDocs(p_SwaggerBaseInfo, p_Assembly, m_SwaggerConfigFactory.CreateSwaggerDocsConfig(docConfig));
            }).EnableSwaggerUi(uiRoute, uiConfig =>
            {
                m_SwaggerConfigurator.ConfigureUi(m_SwaggerConfigFactory.CreateSwaggerUiConfig(uiConfig));
            });


        }
        #endregion
    }
}
