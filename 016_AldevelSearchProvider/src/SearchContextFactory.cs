/*
 * Creates ProviderSearchContext instances. One set of dependencies is captured at construction and
 * the same instances are handed to every context created, while each Create call adds the index,
 * the security options and the current user session. The public constructor resolves default
 * wrappers and provider instances; the internal one accepts substitutes. Each returned context has
 * its Index set right after construction, which its ConvertQueryDatesToUtc property relies on.
 */
using System;
using Aldevel.Framework.CNL;
using Aldevel.Framework.ContentSearch;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.LinqBase;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Linq.Common;
using Sitecore.ContentSearch.Linq.Parsing;
using Sitecore.ContentSearch.Security;
using Sitecore.Pipelines;

namespace Aldevel.SearchProvider
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class SearchContextFactory : ISearchContextFactory
    {
        private readonly ISitecoreContext m_SitecoreContext;
        private readonly ISitecoreFactory m_SitecoreFactory;
        private readonly IExpressionParserProvider m_ExpressionParserProvider;
        private readonly IQueryMapperProvider m_QueryMapperProvider;
        private readonly ISelectMethodResolver m_SelectMethodResolver;
        /// <summary>
        /// Shared by every context this factory creates, as are the other dependency fields.
        /// </summary>
        private readonly IPipelineRunner m_PipelineRunner;
        /// <summary>
        /// Passed to each context's base constructor, not to the lazily resolved settings field
        /// read by ConvertQueryDatesToUtc.
        /// </summary>
        private readonly IContentSearchConfigurationSettings m_ContentSearchConfigurationSettings;
        private readonly IConfigurationVirtualFieldsAccessor m_ConfigurationVirtualFieldsAccessor;

        /// <summary>
        /// Default wiring: new Sitecore wrappers and pipeline runner, plus the current parser,
        /// mapper, resolver, settings and virtual field providers.
        /// </summary>
        public SearchContextFactory()
            : this(new SitecoreContextWrapper(), new SitecoreFactoryWrapper(), ExpressionParserProvider.Current, QueryMapperProvider.Current, SelectMethodResolverProvider.Current.GetSelectMethodResolver(), new PipelineRunner(), ContentSearchConfigurationSettingsProvider.GetInstance(), ConfigurationVirtualFieldsAccessorProvider.GetInstance())
        {
        }

        /// <summary>
        /// Every dependency is checked here, whereas ProviderSearchContext's own constructor checks
        /// only the pipeline runner.
        /// </summary>
        internal SearchContextFactory(ISitecoreContext p_SitecoreContext, ISitecoreFactory p_SitecoreFactory, IExpressionParserProvider p_ExpressionParserProvider, IQueryMapperProvider p_QueryMapperProvider, ISelectMethodResolver p_SelectMethodResolver, IPipelineRunner p_PipelineRunner, IContentSearchConfigurationSettings p_ContentSearchConfigurationSettings, IConfigurationVirtualFieldsAccessor p_ConfigurationVirtualFieldsAccessor)
        {
            Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
            Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);
            Precondition.NotNull(p_ExpressionParserProvider, () => p_ExpressionParserProvider);
            Precondition.NotNull(p_QueryMapperProvider, () => p_QueryMapperProvider);
            Precondition.NotNull(p_SelectMethodResolver, () => p_SelectMethodResolver);
            Precondition.NotNull(p_PipelineRunner, () => p_PipelineRunner);
            Precondition.NotNull(p_ContentSearchConfigurationSettings, () => p_ContentSearchConfigurationSettings);
            Precondition.NotNull(p_ConfigurationVirtualFieldsAccessor, () => p_ConfigurationVirtualFieldsAccessor);

            m_SitecoreContext = p_SitecoreContext;
            m_SitecoreFactory = p_SitecoreFactory;
            m_ExpressionParserProvider = p_ExpressionParserProvider;
            m_QueryMapperProvider = p_QueryMapperProvider;
            m_SelectMethodResolver = p_SelectMethodResolver;
            m_PipelineRunner = p_PipelineRunner;
            m_ContentSearchConfigurationSettings = p_ContentSearchConfigurationSettings;
            m_ConfigurationVirtualFieldsAccessor = p_ConfigurationVirtualFieldsAccessor;
        }

        /// <summary>
        /// p_Options is not checked for null here; it is passed on to GetCurrentUserSession and to
        /// the new context.
        /// </summary>
        public IProviderSearchContext Create(ISearchIndex p_Index, IProviderIndexBase p_IndexBase, SearchSecurityOptions p_Options)
        {
            Precondition.NotNull(p_Index, () => p_Index);
            Precondition.NotNull(p_IndexBase, () => p_IndexBase);

            // Obtained on every call, so each context is tied to the user session current at the
            // moment it is created.
            var sessionWrapper = p_IndexBase.GetCurrentUserSession(p_Options);

            // Index is assigned in the initializer because no constructor of ProviderSearchContext
            // takes it, and ConvertQueryDatesToUtc reads Index.Locator when no value has been
            // assigned.
            return new ProviderSearchContext(p_IndexBase, p_Options, sessionWrapper, m_SitecoreContext, m_SitecoreFactory, m_ExpressionParserProvider, m_QueryMapperProvider, m_SelectMethodResolver, m_PipelineRunner, m_ContentSearchConfigurationSettings, m_ConfigurationVirtualFieldsAccessor)
            {
                Index = p_Index
            };
        }
    }
}
