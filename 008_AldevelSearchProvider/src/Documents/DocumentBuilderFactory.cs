/*
 * Chooses and instantiates the concrete document builder for one indexable item.
 * GetDocumentBuilder asks the features resolver whether the running Sitecore supports a field
 * storage value formatter on indexable items. The answer selects one of two assembly-qualified
 * type names, and the reflection factory creates that type. The new builder receives the
 * indexable, the dependencies kept by the base class, the boosting manager, the configuration and
 * a FieldFactory built from the item. The public constructor supplies default reflection and
 * feature-resolver implementations, while the internal one lets callers substitute them.
 */
using System;

using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.FieldConfiguration;
using Aldevel.SearchProvider.FieldReaders;

namespace Aldevel.SearchProvider.Documents
{
    /// <summary>
    /// The DocumentBuilderFactory
    /// </summary>
    public class DocumentBuilderFactory : AbstractDocumentBuilderFactory
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Held only to pass on to every builder created by GetDocumentBuilder.
        /// </summary>
        private readonly IItemBoostingManager m_ItemBoostingManager;
        /// <summary>
        /// Creates builders from a type name at runtime, so the chosen class never has to be
        /// referenced at compile time.
        /// </summary>
        private readonly IAldevelReflectionFactory m_AldevelReflectionFactory;
        private readonly ISitecoreFeaturesResolver m_SitecoreFeaturesResolver;

        /// <inheritdoc />
        /// <exception cref="ArgumentNullException"><paramref name="p_ItemBoostingManager" /> cannot be null
        /// </exception>
        public DocumentBuilderFactory(IFieldReaderFactory p_FieldReaderFactory, IFieldConfigurationFactory p_FieldConfigurationFactory, IItemLinkFactory p_ItemLinkFactory,
            IAccessRulesHierarchyFactory p_AccessRulesHierarchyFactory, IPipelineRunnerHandler p_PipelineRunnerHandler, IItemBoostingManager p_ItemBoostingManager, AldevelIndexConfiguration p_Configuration)
            : this(p_FieldReaderFactory, p_FieldConfigurationFactory, p_ItemLinkFactory, p_AccessRulesHierarchyFactory, p_PipelineRunnerHandler, p_ItemBoostingManager, new AldevelReflectionFactory(), new SitecoreFeaturesResolver(), p_Configuration) { }


        /// <exception cref="ArgumentNullException">
        /// <paramref name="p_ItemBoostingManager" /> cannot be null
        /// - or -
        /// <paramref name="p_AldevelReflectionFactory" /> cannot be null
        /// - or -
        /// <paramref name="p_SitecoreFeaturesResolver" /> cannot be null
        /// </exception>
        internal DocumentBuilderFactory(IFieldReaderFactory p_FieldReaderFactory, IFieldConfigurationFactory p_FieldConfigurationFactory, IItemLinkFactory p_ItemLinkFactory,
            IAccessRulesHierarchyFactory p_AccessRulesHierarchyFactory, IPipelineRunnerHandler p_PipelineRunnerHandler, IItemBoostingManager p_ItemBoostingManager,
            IAldevelReflectionFactory p_AldevelReflectionFactory, ISitecoreFeaturesResolver p_SitecoreFeaturesResolver, AldevelIndexConfiguration p_Configuration)
            : base(p_FieldReaderFactory, p_FieldConfigurationFactory, p_ItemLinkFactory, p_AccessRulesHierarchyFactory, p_PipelineRunnerHandler, p_Configuration)
        {
            s_Logger.TraceEntering("DocumentBuilderFactory");
            // Only the three dependencies kept by this class are checked here; the remaining
            // arguments go to the base constructor.
            Precondition.NotNull(p_ItemBoostingManager, () => () => p_ItemBoostingManager);
            Precondition.NotNull(p_AldevelReflectionFactory, () => () => p_AldevelReflectionFactory);
            Precondition.NotNull(p_SitecoreFeaturesResolver, () => () => p_SitecoreFeaturesResolver);

            m_ItemBoostingManager = p_ItemBoostingManager;
            m_AldevelReflectionFactory = p_AldevelReflectionFactory;
            m_SitecoreFeaturesResolver = p_SitecoreFeaturesResolver;
            s_Logger.TraceExiting("DocumentBuilderFactory");
        }

        /// <inheritdoc />
        /// <exception cref="InvalidOperationException">
        /// See <see cref="IAldevelReflectionFactory.CreateInstance(string,object[])" />.
        /// </exception>
        public override IDocumentBuilder GetDocumentBuilder(IIndexableWrapper p_Indexable, IPipelineArgsFactory p_PipelineArgsFactory, PropertyStoreConfig p_PropertyStoreConfig)
        {
            s_Logger.TraceEntering("GetDocumentBuilder");
            Precondition.NotNull(p_Indexable, () => () => p_Indexable);
            Precondition.NotNull(p_PipelineArgsFactory, () => () => p_PipelineArgsFactory);
            Precondition.NotNull(p_PropertyStoreConfig, () => () => p_PropertyStoreConfig);

            // When formatting is supported, DocumentBuilder is loaded from the
            // Aldevel.SearchProviderBase assembly; otherwise DocumentBuilderNoFieldValueFormatter
            // is loaded from Aldevel.SearchProvider. These names are resolved only at runtime, so
            // renaming or moving either class shows up as a failure here, not at build time.
            string className = m_SitecoreFeaturesResolver.SupportIndexFieldStorageValueFormatterInSitecoreIndexableItem() ?
                                "Aldevel.SearchProvider.Documents.DocumentBuilder, Aldevel.SearchProviderBase" :
                                "Aldevel.SearchProvider.Documents.DocumentBuilderNoFieldValueFormatter, Aldevel.SearchProvider";

            // The argument order must match a constructor of the chosen type. A new FieldFactory
            // is made per call from p_Indexable.Item. The as-cast yields null if the created
            // object does not implement IDocumentBuilder.
            var documentBuilder = m_AldevelReflectionFactory.CreateInstance(className, p_Indexable, m_FieldReaderFactory,
                                                                          m_FieldConfigurationFactory, m_ItemLinkFactory,
                                                                          m_AccessRulesHierarchyFactory, m_PipelineRunnerHandler,
                                                                          p_PipelineArgsFactory, m_ItemBoostingManager,
                                                                          m_Configuration, new FieldFactory(p_Indexable.Item),
                                                                          p_PropertyStoreConfig) as IDocumentBuilder;
            s_Logger.TraceExiting("GetDocumentBuilder");
            return documentBuilder;
        }
    }
}
