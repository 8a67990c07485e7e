using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Pipelines;
using Aldevel.SearchProvider.Pipelines;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Utilities;
using Sitecore.Exceptions;

namespace Aldevel.SearchProvider
{
    /// <summary>Provides methods to instantiate Aldevel indexes defined in Sitecore configuration.</summary>
    /// <remarks>
    ///   <para>This class loads Aldevel indexes declared in web.config</para>
    ///   <para>Aldevel indexes must use the Aldevel.SearchProvider namespace.</para>
	/// </remarks>
    [Obsolete("This implementation should not be used anymore as search indexes are loaded automatically by Sitecore.")]
    public class IndexLoader : IIndexLoader
    {
        #region Variables

        private const string TypeAttributeName = "type";
        private const string AldevelIndexNamespaceName = "Aldevel.SearchProvider";

        private readonly ISitecoreFactory m_Factory;
        private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;
        private readonly Func<IDictionary<string,ISearchIndex>> m_GetIndexesDelegate;
        private readonly Func<string> m_GetDefaultIndexConfigurationPathDelegate;
        private readonly Func<ISearchIndex, bool> m_GetInitializeOnAddDelegate;
        private readonly string m_DefaultAldevelIndexConfigurationPath;
        private bool m_AreAldevelIndexesInstantiated;
        private bool m_AreExternalIndexesInstantiated;

        #endregion

        #region  Constructors

        /// <summary>Instantiates an object of type <see cref="IndexLoader"/>.</summary>
        /// <param name="p_Factory">Sitecore object factory.</param>
        /// <param name="p_PipelineRunnerHandler">Pipeline runner handler object.</param>
        /// <param name="p_GetIndexesDelegate">Delegate to get the indexes.</param>
        /// <param name="p_GetDefaultExternalIndexConfigurationPathDelegate">Delegate to get the indexes default index configuration path.</param>
        /// <param name="p_GetInitializeOnAddDelegate">Delegate to get the initialize on add flag value to use for the index.</param>
        /// <param name="p_DefaultAldevelIndexConfigurationPath">XPath to the Aldevel default index configuration.</param>
        public IndexLoader(ISitecoreFactory p_Factory, IPipelineRunnerHandler p_PipelineRunnerHandler,
                            Func<IDictionary<string, ISearchIndex>> p_GetIndexesDelegate, 
                            Func<string> p_GetDefaultExternalIndexConfigurationPathDelegate,
                            Func<ISearchIndex, bool> p_GetInitializeOnAddDelegate,
                            string p_DefaultAldevelIndexConfigurationPath)
        {
            Precondition.NotNull(p_Factory, () => p_Factory);
            Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);
            Precondition.NotNull(p_GetIndexesDelegate, () => p_GetIndexesDelegate);
            Precondition.NotNull(p_GetDefaultExternalIndexConfigurationPathDelegate, () => p_GetDefaultExternalIndexConfigurationPathDelegate);
            Precondition.NotNull(p_GetInitializeOnAddDelegate, () => p_GetInitializeOnAddDelegate);
            Precondition.NotEmpty(p_DefaultAldevelIndexConfigurationPath, () => p_DefaultAldevelIndexConfigurationPath);
            m_Factory = p_Factory;
            m_PipelineRunnerHandler = p_PipelineRunnerHandler;
            m_GetIndexesDelegate = p_GetIndexesDelegate;
            m_GetDefaultIndexConfigurationPathDelegate = p_GetDefaultExternalIndexConfigurationPathDelegate;
            m_GetInitializeOnAddDelegate = p_GetInitializeOnAddDelegate;
            m_DefaultAldevelIndexConfigurationPath = p_DefaultAldevelIndexConfigurationPath;
        }

        #endregion

        #region IIndexLoader

        /// <summary>
        /// Loads the Aldevel indexes.
        /// </summary>
        public void LoadAldevelIndexes()
        {
            // Each load runs at most once per loader instance; the flag is only set after every
            // node has loaded, so a throw leaves it false and a later call retries, skipping
            // indexes already registered by name.
            if (m_AreAldevelIndexesInstantiated)
            {
                return;
            }

            // Aldevel indexes are taken only from the standard Sitecore indexes node; anything
            // whose type is outside the Aldevel namespace is skipped here.
            XmlNodeList drIndexes = m_Factory.GetConfigNodes("contentSearch/configuration/indexes/index");
            LoadIndexesFromXmlNodes(drIndexes, true);
            m_AreAldevelIndexesInstantiated = true;
        }

        /// <summary>
        /// Loads the external indexes.
        /// </summary>
        public void LoadExternalIndexes()
        {
            if (m_AreExternalIndexesInstantiated)
            {
                return;
            }

            // The set of external configuration paths comes from a pipeline, so processors may add
            // any number of paths, including the same one twice.
            var pathPipelineArgs = new AldevelExternalIndexConfigurationPathsArgs();
            m_PipelineRunnerHandler.RunPipeline(pathPipelineArgs);
            // Distinct stops a path listed by several processors from being read twice; LoadIndex
            // would skip repeated names anyway, but only after the index object had been created
            // again.
            pathPipelineArgs.ExternalIndexConfigurationPaths.Distinct().ForEach(indexPath =>
                                                                   {
                                                                       XmlNodeList drIndexes = m_Factory.GetConfigNodes(indexPath);
                                                                       LoadIndexesFromXmlNodes(drIndexes, false);
                                                                   });
            m_AreExternalIndexesInstantiated = true;
        }

        /// <summary>
        /// Instantiates an object of type Aldevel index.
        /// </summary>
        /// <param name="p_Index">The Aldevel index to instantiate.</param>
        /// <param name="p_DefaultIndexConfigurationPath">The path to the default index configuration to use if the index does not have any.</param>
        /// <typeparam name="T">The type Aldevel index configuration to instantiate.</typeparam>
        public void LoadIndex<T>(ISearchIndex p_Index, string p_DefaultIndexConfigurationPath) where T : ProviderIndexConfiguration
        {
            Precondition.NotNull(p_Index, () => p_Index);
            Precondition.NotEmpty(p_DefaultIndexConfigurationPath, () => p_DefaultIndexConfigurationPath);
            
            // An index whose name is already in the shared dictionary is left untouched: the first
            // definition wins and later ones are never configured or initialized.
            if (!m_GetIndexesDelegate.Invoke().ContainsKey(p_Index.Name))
            {
                // The index is registered before its configuration is built, so if a
                // ConfigurationException is thrown below, the half-configured index stays in the
                // dictionary.
                m_GetIndexesDelegate.Invoke()[p_Index.Name] = p_Index;

                // Read the configuration file
                if (p_Index.Configuration == null)
                {
                    // The default configuration is only used when the index node gave no
                    // configuration of its own.
                    XmlNode drDefaultConfig = m_Factory.GetConfigNode(p_DefaultIndexConfigurationPath);
                    if (drDefaultConfig == null)
                    {
                        throw new ConfigurationException(string.Format("The index \"{0}\" doesn't have any configuration node or reference to a defaultIndexConfiguration node.",
                                                                        p_Index.Name));
                    }

                    // T decides which configuration class is built from the default node:
                    // AldevelIndexConfiguration for Aldevel indexes, ProviderIndexConfiguration
                    // for external ones.
                    p_Index.Configuration = m_Factory.CreateObject<T>(drDefaultConfig);
                    if (p_Index.Configuration == null)
                    {
                        throw new ConfigurationException(string.Format("Unable to create configuration object for the index \"{0}\".", p_Index.Name));
                    }
                }

                // Initialization is left to the delegate so the caller decides per index whether
                // adding it also initializes it.
                if (m_GetInitializeOnAddDelegate.Invoke(p_Index))
                {
                    p_Index.Initialize();
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// One list of nodes is read either for Aldevel indexes or for external ones, never both;
        /// each node passes exactly one of the two namespace tests, and the flag picks which pass
        /// is kept.
        /// </summary>
        private void LoadIndexesFromXmlNodes(XmlNodeList p_IndexNodes, bool p_LoadAldevelIndexes)
        {
            if (p_IndexNodes == null)
            {
                return;
            }

            foreach (XmlNode dr in p_IndexNodes)
            {
                // Nodes without a type attribute cannot be created by the factory and are skipped
                // without error.
                if (dr.Attributes == null || dr.Attributes[TypeAttributeName] == null)
                {
                    continue;
                }

                // The index object is created before the Aldevel or external test, so a node that
                // fails the test is still built and then thrown away.
                var searchIndex = m_Factory.CreateObject<ISearchIndex>(dr);
                if (p_LoadAldevelIndexes && IsAldevelIndexConfiguration(dr))
                {
                    LoadIndex<AldevelIndexConfiguration>(searchIndex, m_DefaultAldevelIndexConfigurationPath);
                }
                else if (!p_LoadAldevelIndexes && IsExternalIndexConfiguration(dr))
                {
                    LoadIndex<ProviderIndexConfiguration>(searchIndex, m_GetDefaultIndexConfigurationPathDelegate.Invoke());
                }
            }
        }

        private bool IsAldevelIndexConfiguration(XmlNode p_IndexXmlNode)
        {
            // This is a substring test on the type string, so any type name that contains the
            // namespace text anywhere counts as a Aldevel index.
            return p_IndexXmlNode.Attributes != null && 
                   p_IndexXmlNode.Attributes[TypeAttributeName] != null && 
                   p_IndexXmlNode.Attributes[TypeAttributeName].Value.Contains(AldevelIndexNamespaceName);
        }

        private bool IsExternalIndexConfiguration(XmlNode p_IndexXmlNode)
        {
            // This is the exact opposite of IsAldevelIndexConfiguration for nodes that have a type
            // attribute.
            return p_IndexXmlNode.Attributes != null &&
                   p_IndexXmlNode.Attributes[TypeAttributeName] != null &&
                   !p_IndexXmlNode.Attributes[TypeAttributeName].Value.Contains(AldevelIndexNamespaceName);
        }

        #endregion
    }
}
