/*
 * Passes Swagger document settings on to a wrapped Swashbuckle SwaggerDocsConfig. Each method
 * except PrettyPrint checks its arguments first, so a null or empty value fails here with a
 * precondition error and does not reach Swashbuckle.
 */
using System;
using System.Collections.Generic;
using System.Web.Http.Description;

using Aldevel.Framework.CNL;

using Swashbuckle.Application;
using Swashbuckle.Swagger;

namespace Aldevel.Service.Api.Framework.Swagger.Wrappers
{
    public class SwaggerDocsConfigWrapper : ISwaggerDocsConfig
    {
        private readonly SwaggerDocsConfig m_SwaggerDocsConfig;

        public SwaggerDocsConfigWrapper(SwaggerDocsConfig p_SwaggerDocsConfig)
        {
            Precondition.NotNull(p_SwaggerDocsConfig, () => p_SwaggerDocsConfig);

            m_SwaggerDocsConfig = p_SwaggerDocsConfig;
        }

        /// <summary>
        /// The path must be non-empty, for example the one returned by
        /// DocumentationPathRetriever.Retrieve.
        /// </summary>
        public void IncludeXmlComments(string p_Path)
        {
            Precondition.NotEmpty(p_Path, () => p_Path);

            m_SwaggerDocsConfig.IncludeXmlComments(p_Path);
        }

        public void Schemes(IEnumerable<string> p_Schemes)
        {
            Precondition.NotNull(p_Schemes, () => p_Schemes);

            m_SwaggerDocsConfig.Schemes(p_Schemes);
        }

        /// <summary>
        /// The resolver gets an API description and a version name and says whether that action
        /// belongs to the version. The configure callback declares the versions to document.
        /// </summary>
        public void MultipleApiVersions(Func<ApiDescription, string, bool> p_VersionSupportResolver, Action<VersionInfoBuilder> p_Configure)
        {
            Precondition.NotNull(p_VersionSupportResolver, () => p_VersionSupportResolver);
            Precondition.NotNull(p_Configure, () => p_Configure);

            m_SwaggerDocsConfig.MultipleApiVersions(p_VersionSupportResolver, p_Configure);
        }

        /// <summary>
        /// Swashbuckle calls this when several actions share the same path and HTTP method. The
        /// function picks the one description to document.
        /// </summary>
        public void ResolveConflictingActions(Func<IEnumerable<ApiDescription>, ApiDescription> p_ConflictingActionsResolver)
        {
            Precondition.NotNull(p_ConflictingActionsResolver, () => p_ConflictingActionsResolver);

            m_SwaggerDocsConfig.ResolveConflictingActions(p_ConflictingActionsResolver);
        }

        /// <summary>
        /// A factory is passed, not an instance, so Swashbuckle creates the filter when it needs
        /// it.
        /// </summary>
        public void OperationFilter(Func<IOperationFilter> p_Factory)
        {
            Precondition.NotNull(p_Factory, () => p_Factory);

            m_SwaggerDocsConfig.OperationFilter(p_Factory);
        }

        /// <summary>
        /// The function receives the default provider and returns the provider to use, which can
        /// wrap the default one.
        /// </summary>
        public void CustomProvider(Func<ISwaggerProvider, ISwaggerProvider> p_CustomProviderFactory)
        {
            Precondition.NotNull(p_CustomProviderFactory, () => p_CustomProviderFactory);
            
            m_SwaggerDocsConfig.CustomProvider(p_CustomProviderFactory);
        }

        /// <summary>
        /// Makes the generated JSON indented.
        /// </summary>
        public void PrettyPrint()
        {
            m_SwaggerDocsConfig.PrettyPrint();
        }
    }
}
