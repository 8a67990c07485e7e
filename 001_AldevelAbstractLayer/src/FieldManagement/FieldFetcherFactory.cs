/*
 * Creates the IFieldFetcher implementations used to gather field information, returning a new
 * fetcher from every method. Methods that take input check it for null before construction. The
 * Sitecore special, Aldevel special and analytics fetchers need no input. Only
 * GetEffectiveIndexedFieldFetcher uses the stored pipeline runner handler and the
 * IncludeExternalFields flag, passing both to an InvokeAldevelIndexingGetFieldsFieldFetcher.
 */
using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Pipelines;
using Sitecore.ContentSearch;

namespace Aldevel.AbstractLayer.FieldManagement
{
    public class FieldFetcherFactory : IFieldFetcherFactory
    {
        private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;

        /// <summary>
        /// Set only by the constructors. It is read when building the indexed field fetcher and by
        /// no other factory method.
        /// </summary>
        public bool IncludeExternalFields { get; private set; }

        /// <summary>
        /// The parameterless and bool constructors build a default PipelineRunnerHandler around a
        /// new PipelineRunner. The parameterless one leaves IncludeExternalFields false.
        /// </summary>
        public FieldFetcherFactory() : this(new PipelineRunnerHandler(new PipelineRunner()), false)
        {
        }

        public FieldFetcherFactory(bool p_IncludeExternalFields) : this(new PipelineRunnerHandler(new PipelineRunner()), p_IncludeExternalFields)
        {
        }

        /// <exception cref="T:System.ArgumentNullException">Parameter <paramref name="p_PipelineRunnerHandler"/> is null</exception>
        public FieldFetcherFactory(IPipelineRunnerHandler p_PipelineRunnerHandler, bool p_IncludeExternalFields)
        {
            Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);
            m_PipelineRunnerHandler = p_PipelineRunnerHandler;
            IncludeExternalFields = p_IncludeExternalFields;
        }

        /// <exception cref="T:System.ArgumentNullException">Parameter <paramref name="p_DocumentBuilderOptions"/> is null</exception>
        public IFieldFetcher CreateComputedFieldFetcher(IDocumentBuilderOptions p_DocumentBuilderOptions)
        {
            Precondition.NotNull(p_DocumentBuilderOptions, () => p_DocumentBuilderOptions);
            return new ComputedFieldsFetcher(p_DocumentBuilderOptions);
        }

        /// <exception cref="T:System.ArgumentNullException">Parameter <paramref name="p_FieldMap"/> is null</exception>
        public IFieldFetcher CreateExternalFieldFetcher(IAldevelFieldMap p_FieldMap)
        {
            // The external and field-map fetchers take the same map type but read different lists
            // from it: external configurations versus all field configurations.
            Precondition.NotNull(p_FieldMap, () => p_FieldMap);
            return new ExternalFieldFetcher(p_FieldMap);
        }

        /// <exception cref="T:System.ArgumentNullException">Parameter <paramref name="p_FieldMap"/> is null</exception>
        public IFieldFetcher CreateFieldMapFieldFetcher(IAldevelFieldMap p_FieldMap)
        {
            Precondition.NotNull(p_FieldMap, () => p_FieldMap);
            return new FieldMapFetcher(p_FieldMap);
        }

        /// <exception cref="T:System.ArgumentNullException">Parameter <paramref name="p_IndexConfiguration"/> is null</exception>
        /// <exception cref="T:System.ArgumentNullException">Parameter <paramref name="p_IndexDatabases"/> is null</exception>
        /// <exception cref="T:System.ArgumentException">Parameter <paramref name="p_IndexName"/> is null or empty</exception>
        public IFieldFetcher GetEffectiveIndexedFieldFetcher(AldevelIndexConfiguration p_IndexConfiguration, IEnumerable<IDatabaseWrapper> p_IndexDatabases, string p_IndexName)
        {
            Precondition.NotNull(p_IndexConfiguration, () => p_IndexConfiguration);
            Precondition.NotNull(p_IndexDatabases, () => p_IndexDatabases);
            Precondition.NotEmpty(p_IndexName, () => p_IndexName);

            // The final argument is the literal false, so callers cannot set it through this
            // factory.
            return new InvokeAldevelIndexingGetFieldsFieldFetcher(m_PipelineRunnerHandler, p_IndexConfiguration, p_IndexDatabases, p_IndexName, IncludeExternalFields, false);
        }

        /// <summary>
        /// These three fetchers have argument-free construction, and a new instance is returned on
        /// each call.
        /// </summary>
        public IFieldFetcher CreateSitecoreSpecialFieldFetcher()
        {
            return new SitecoreSpecialFieldsFetcher();
        }

        public IFieldFetcher CreateAldevelSpecialFieldFetcher()
        {
            return new AldevelSpecialFieldsFetcher();
        }

        public IFieldFetcher CreateAnalyticsFieldsFetcher()
        {
            return new SitecoreAnalyticsFieldsFetcher();
        }
	}
}
