/*
 * Builds the search-index field configurations for an index name. Field information comes from a
 * fetcher, entries the comparer counts as equal are collapsed, and missing translated names are
 * filled in. Each entry becomes a FieldConfig, using the index field map and a facet list that is
 * loaded once per instance. A pipeline may then rewrite the list, default platform fields are
 * added, and every config's flags are made coherent before the result is cached under the index
 * name. Computed fields and non-translated external fields come straight from their own sources,
 * and names are translated where needed.
 */
using Aldevel.AbstractLayer.Pipeline;
using Aldevel.Framework.Caching;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Fields.Config;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Utils;
using Sitecore.ContentSearch;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Aldevel.AbstractLayer.FieldManagement
{
    /// <summary>
    /// Holds no mutable state of its own beyond the lazily loaded facet list. All other state lives
    /// in the injected collaborators.
    /// </summary>
    public class FieldsHandlerUtility : IFieldsHandlerUtility
    {
        #region Constructors

        /// <summary>
        /// Parameterized Constructors
        /// </summary>
        /// <param name="p_IndexConfiguration">Sitecore Index Configuration</param>
        /// <param name="p_IndexDatabases">Sitecore Database</param>
        /// <param name="p_IndexName">Index name</param>
        /// <param name="p_FacetItemsFetcher">FacetConfig</param>
        /// <param name="p_FieldFetcherFactory">FieldFetcherFactory</param>
        /// <param name="p_FieldNameTranslator">FieldNameTranslator</param>
        /// <param name="p_IndexFieldMap">Index field map</param>
        /// <param name="p_PipelineRunnerHandler">The Handler responsible for executing the appropriate pipelines.</param>
        /// <param name="p_FieldCacheHandler">Cache Handler</param>
        public FieldsHandlerUtility(AldevelIndexConfiguration p_IndexConfiguration,
                                    IEnumerable<IDatabaseWrapper> p_IndexDatabases,
                                    string p_IndexName,
                                    IFacetItemsFetcher p_FacetItemsFetcher,
                                    IFieldFetcherFactory p_FieldFetcherFactory,
                                    IFieldNameTranslator p_FieldNameTranslator,
                                    IAldevelFieldMap p_IndexFieldMap,
                                    IPipelineRunnerHandler p_PipelineRunnerHandler,
                                    ICacheHandler<FieldConfig> p_FieldCacheHandler)
        {
            s_Logger.TraceEntering("FieldsHandlerUtility");

            // Every collaborator is checked before anything is assigned. The index name uses
            // NotEmpty rather than NotNull.
            Precondition.NotNull(p_IndexConfiguration, () => p_IndexConfiguration);
            Precondition.NotNull(p_IndexDatabases, () => p_IndexDatabases);
            Precondition.NotEmpty(p_IndexName, () => p_IndexName);
            Precondition.NotNull(p_FacetItemsFetcher, () => p_FacetItemsFetcher);
            Precondition.NotNull(p_FieldFetcherFactory, () => p_FieldFetcherFactory);
            Precondition.NotNull(p_FieldNameTranslator, () => p_FieldNameTranslator);
            Precondition.NotNull(p_IndexFieldMap, () => p_IndexFieldMap);
            Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);
            Precondition.NotNull(p_FieldCacheHandler, () => p_FieldCacheHandler);

            this.m_FacetItemsFetcher = p_FacetItemsFetcher;
            // The field fetcher is resolved once here from the configuration, databases and
            // constructor index name. Passing a different name to GetCompleteFieldConfigs later
            // changes only the log text, the pipeline arguments and the cache key, not which
            // fields are fetched.
            this.m_FieldFetcher = p_FieldFetcherFactory.GetEffectiveIndexedFieldFetcher(p_IndexConfiguration, p_IndexDatabases, p_IndexName);
            this.m_ComputedFieldFetcher = p_FieldFetcherFactory.CreateComputedFieldFetcher(p_IndexConfiguration.DocumentOptions) as IComputedFieldFetcher;
            this.m_IndexName = p_IndexName;
            this.m_FieldNameTranslator = p_FieldNameTranslator;
            this.m_IndexFieldMap = p_IndexFieldMap;
            this.m_PipelineRunnerHandler = p_PipelineRunnerHandler;
            this.m_FieldCacheHandler = p_FieldCacheHandler;

            // The facet items are fetched on the first read of Value, which happens on the first
            // CreateFieldConfigFromFieldInformation call. The list is then reused for this
            // instance's lifetime, so later changes to facet items are not seen.
            this.m_FacetDefinitions = new Lazy<IList<string>>(GetFacetDefinitions);

            s_Logger.TraceExiting("FieldsHandlerUtility");
        }
        #endregion

        #region Public methods

        /// <inheritdoc/>
        public IEnumerable<FieldConfig> GetCompleteFieldConfigs()
        {
            // Uses the index name given to the constructor.
            return this.GetCompleteFieldConfigs(this.m_IndexName);
        }


        /// <inheritdoc/>
        public IEnumerable<FieldConfig> GetCompleteFieldConfigs(string p_IndexName)
        {
            Precondition.NotEmpty(p_IndexName, () => p_IndexName);

            // The set uses FieldInformationEqualityComparer, so a second entry it considers equal
            // to an earlier one is not added and the first one is kept.
            HashSet<FieldInformation> fieldInfos = new HashSet<FieldInformation>(new FieldInformationEqualityComparer());

            int totalFieldsCount = 0;
            // Both counts are logged so that dropped entries are visible. For example, 120 fetched
            // and 115 kept means 5 were collapsed as duplicates.
            foreach (FieldInformation fieldInfo in this.m_FieldFetcher.ListFieldInformation())
            {
                totalFieldsCount++;
                fieldInfos.Add(fieldInfo);
            }
            s_Logger.Info("Total Field Count for {0}: {1}, Actual Field Count: {2}", p_IndexName, totalFieldsCount, fieldInfos.Count);

            // Names are translated before configs are built. This means
            // CreateFieldConfigFromFieldInformation only translates again for entries whose
            // translated name is an empty string, which this step leaves untouched.
            fieldInfos.ForEach(this.EnrichFieldInfoWithTranslatedFieldName);

            // ToList materialises the configs, so the pipeline receives a finished list and each
            // config is created only once.
            IEnumerable<FieldConfig> fieldConfigsFromFieldInfos = this.CreateCompleteFieldConfigs(fieldInfos);

            // If the pipeline returns no list, this yields an empty sequence, and only the default
            // fields below remain. If it throws, the list built from field infos is kept.
            IEnumerable<FieldConfig> fieldConfigsFromPipeline = this.CallBeforeUpdatingIndexFieldsPipeline(p_IndexName, fieldConfigsFromFieldInfos);

            // Pipeline output comes first in Union, so when a default field equals a pipeline
            // field under FieldConfig's equality, the pipeline's entry is kept. Union is deferred,
            // so each enumeration of the result re-runs it over the same objects.
            IEnumerable<FieldConfig> fieldConfigs = fieldConfigsFromPipeline.Union(DefaultFieldsCloudPlatform.GetFieldsList());
            // Coherence is applied again here because the pipeline may have changed flags, and the
            // default fields never went through CreateFieldConfigFromFieldInformation.
            fieldConfigs.ForEach(this.EnsureConfigurationIsCoherent);

            // The cache key is the index name argument, not the constructor's name.
            this.m_FieldCacheHandler.Add(fieldConfigs, p_IndexName);

            return fieldConfigs;
        }

        /// <inheritdoc/>
        public IEnumerable<ExternalFieldConfiguration> GetNonTranslatedExternalFields()
        {
            return this.m_IndexFieldMap.GetNonTranslatedExternalFieldConfigurations();
        }

        /// <inheritdoc/>
        public IEnumerable<IComputedFieldInformation> GetComputedFields()
        {
            // The computed-field list is fetched once here, but translation below is deferred.
            // Each info object is updated in place only as the caller enumerates the result.
            IEnumerable<IComputedFieldInformation> computedFieldInfos = this.m_ComputedFieldFetcher.ListComputedFieldInformation();

            return computedFieldInfos.Select(this.EnrichComputedFieldInfosWithTranslatedFieldNames);
        }

        /// <inheritdoc/>
        public FieldConfig CreateFieldConfigFromFieldInformation(FieldInformation p_FieldInformation)
        {
            // Returns the map entry for the original Sitecore name. Every flag below treats a null
            // entry as "no configuration".
            FieldConfiguration indexFieldConfig = this.m_IndexFieldMap.GetAldevelFieldConfiguration(p_FieldInformation.OriginalFieldName);

            // With no map entry, a field is a facet only if it is listed in the facet definitions
            // or has a Date, Integer, Long or Double type. It is included in results, excluded
            // from free text, sortable only when it is not a string, and has no ranking value.
            // Only Date fields get a date format.
            FieldConfig fieldConfig = new FieldConfig
            {
                // Defining index field data.
                IsFacet = IsFacetField(m_FacetDefinitions.Value, indexFieldConfig, p_FieldInformation),

                // Defining the generic field data.
                AldevelFieldName = !string.IsNullOrEmpty(p_FieldInformation.TranslatedFieldName)
                                    ? p_FieldInformation.TranslatedFieldName
                                    : this.m_FieldNameTranslator.TranslateToAldevelFormat(p_FieldInformation.OriginalFieldName),
                FieldType = p_FieldInformation.FieldType,
                DateFormat = p_FieldInformation.FieldType == FieldType.Date ? "%Y/%m/%d@%H:%M:%S%G" : null,

                IncludeForFieldQueries = true,

                // Defining the Sitecore field data.
                SitecoreFieldName = p_FieldInformation.OriginalFieldName,

                // Defining Source Specific fields.
                IsSourceSpecific = indexFieldConfig != null && indexFieldConfig.IsSourceSpecific,

                // Defining MultiValue fields.
                IsMultiValue = indexFieldConfig != null && indexFieldConfig.IsMultiValue,

                // Defining Sortable fields.
                IsSortable = IsSortable(p_FieldInformation, indexFieldConfig),

                IncludeInResults = this.IsIncludedInResults(indexFieldConfig),

                IncludeForFreeTextSearch = this.IsIncludedForFreeTextSearch(indexFieldConfig, p_FieldInformation),

                DefaultValue = "",

                Description = "",
                UseForRanking = this.UseForRanking(p_FieldInformation, indexFieldConfig),
                UseStemming = this.AllowStemming(p_FieldInformation, indexFieldConfig),

                UseCacheForComputedFacet = indexFieldConfig != null && indexFieldConfig.UseCacheForComputedFacet,
                UseCacheForNestedQuery = indexFieldConfig != null && indexFieldConfig.UseCacheForNestedQuery,
                UseCacheForNumericQuery = indexFieldConfig != null && indexFieldConfig.UseCacheForNumericQuery,
                UseCacheForSort = indexFieldConfig != null && indexFieldConfig.UseCacheForSort
            };

            // Flags taken from the map can contradict the field type. For example, an Integer
            // field marked multi-value in the map has IsMultiValue cleared here, so it keeps its
            // facet flag.
            this.EnsureConfigurationIsCoherent(fieldConfig);

            return fieldConfig;
        }

        #endregion

        #region Methods

        private IEnumerable<FieldConfig> CreateCompleteFieldConfigs(HashSet<FieldInformation> p_FieldInfos)
        {
            // Output order follows the hash set's enumeration order, not the fetcher's order.
            return p_FieldInfos.Select(this.CreateFieldConfigFromFieldInformation)
                               .ToList();
        }

        private bool IsFacetField(IList<string> p_FacetDefinitions, FieldConfiguration p_IndexFieldConfig, FieldInformation p_Field)
        {
            // Facet definitions are matched against the original Sitecore name, ignoring case with
            // ordinal comparison. Any one of the three conditions makes the field a facet.
            return p_FacetDefinitions.Contains(p_Field.OriginalFieldName, StringComparer.OrdinalIgnoreCase) //Field is defined as a facet in Facet definitions
                   || (p_IndexFieldConfig != null && p_IndexFieldConfig.IsFacet) //Field is defined as a facet in the index field configuration
                   || IsTypeFromFacetField(p_Field.FieldType);

        }

        /// <summary>
        /// Date and numeric types are treated as facets whatever the configuration says.
        /// </summary>
        private bool IsTypeFromFacetField(FieldType p_FieldType)
        {
            return p_FieldType == FieldType.Date
                || p_FieldType == FieldType.Integer
                || p_FieldType == FieldType.Long
                || p_FieldType == FieldType.Double;
        }

        private bool IsIncludedInResults(FieldConfiguration p_IndexFieldConfig)
        {
            // Fields without a map entry are shown in results by default. With an entry, the
            // IsDisplayField setting decides.
            return p_IndexFieldConfig == null || p_IndexFieldConfig.IsDisplayField;
        }

        private bool IsIncludedForFreeTextSearch(FieldConfiguration p_IndexFieldConfig, FieldInformation p_FieldInformation)
        {
            // All three conditions are required, so unconfigured and non-string fields never take
            // part in free-text search.
            return p_IndexFieldConfig != null
                   && p_IndexFieldConfig.IsIncludedFreeText
                   && p_FieldInformation.IsStringType;
        }

        private bool? UseForRanking(FieldInformation p_FieldInformation, FieldConfiguration p_IndexFieldConfig)
        {
            // Null means "no ranking setting". After coherence, null survives only on string-typed
            // configs with no map entry, because non-string configs are forced to false.
            bool? useForRanking = null;

            if (p_FieldInformation.IsStringType && p_IndexFieldConfig != null)
            {
                useForRanking = p_IndexFieldConfig.UseForRanking;
            }

            return useForRanking;
        }

        private bool AllowStemming(FieldInformation p_FieldInformation, FieldConfiguration p_IndexFieldConfig)
        {
            return p_FieldInformation.IsStringType
                   && p_IndexFieldConfig != null
                   && p_IndexFieldConfig.UseStemming;
        }

        private bool IsSortable(FieldInformation p_FieldInformation, FieldConfiguration p_IndexFieldConfig)
        {
            // Non-string fields are always sortable. String fields are sortable only when their
            // map entry says so.
            return !p_FieldInformation.IsStringType
                   || (p_IndexFieldConfig != null && p_IndexFieldConfig.IsSortable);
        }

        private void EnrichFieldInfoWithTranslatedFieldName(FieldInformation p_FieldInfo)
        {
            // Only a null name is replaced. An existing translated name from the fetcher, even an
            // empty one, is left as it is here.
            if (p_FieldInfo.TranslatedFieldName == null)
            {
                p_FieldInfo.TranslatedFieldName = this.m_FieldNameTranslator.TranslateToAldevelFormat(p_FieldInfo.OriginalFieldName);
            }
        }

        private IComputedFieldInformation EnrichComputedFieldInfosWithTranslatedFieldNames(IComputedFieldInformation p_FieldInfo)
        {
            // Mutates the passed object and returns the same instance so it can be used directly
            // inside Select.
            if (p_FieldInfo.TranslatedFieldName == null)
            {
                p_FieldInfo.TranslatedFieldName = this.m_FieldNameTranslator.TranslateToAldevelFormat(p_FieldInfo.OriginalFieldName);
            }

            return p_FieldInfo;
        }

        private IEnumerable<FieldConfig> CallBeforeUpdatingIndexFieldsPipeline(string p_IndexName, IEnumerable<FieldConfig> p_Fields)
        {
            IEnumerable<FieldConfig> fields = null;

            // The arguments are created outside the try block so the catch can still read
            // PipelineName for the log message.
            AldevelBeforeUpdatingIndexFieldsPipelineArgs args = new AldevelBeforeUpdatingIndexFieldsPipelineArgs(p_IndexName, p_Fields);

            try
            {
                this.m_PipelineRunnerHandler.RunPipeline(args);

                // The pipeline may replace the list on the arguments. Whatever it leaves there,
                // including null, becomes the result.
                fields = args.Fields;
            }
            catch (Exception exception)
            {
                s_Logger.Error(string.Format("An error occurred while processing the \"{0}\" pipeline.", args.PipelineName), exception);
                // On any exception the configs built from field infos are used unchanged, so a
                // failing processor does not empty the index field list.
                fields = p_Fields;
            }

            // A null list from the pipeline turns into an empty sequence rather than null, so
            // Union in the caller does not fail.
            return fields ?? Enumerable.Empty<FieldConfig>();
        }

        /// <summary>
        /// Order matters. Multi-value is cleared for non-string types before the facet rule runs,
        /// so a numeric field wrongly marked multi-value keeps its facet flag. Swapping the first
        /// two calls would drop that facet.
        /// </summary>
        private void EnsureConfigurationIsCoherent(FieldConfig p_FieldConfig)
        {
            this.EnsureIsMultiValueIsCoherent(p_FieldConfig);
            this.EnsureIsFacetIsCoherent(p_FieldConfig);
            this.EnsureUseForRankingIsCoherent(p_FieldConfig);
            this.EnsureUseStemmingIsCoherent(p_FieldConfig);
            this.EnsureUseCacheForNumericQueryIsCoherent(p_FieldConfig);
        }

        private void EnsureIsMultiValueIsCoherent(FieldConfig p_FieldConfig)
        {
            if (!this.IsStringType(p_FieldConfig))
            {
                p_FieldConfig.IsMultiValue = false;
            }
        }

        private void EnsureIsFacetIsCoherent(FieldConfig p_FieldConfig)
        {
            // Multi-value fields are never facets, whatever the definitions or type say.
            if (p_FieldConfig.IsMultiValue)
            {
                p_FieldConfig.IsFacet = false;
            }
        }

        private void EnsureUseForRankingIsCoherent(FieldConfig p_FieldConfig)
        {
            if (!this.IsStringType(p_FieldConfig))
            {
                p_FieldConfig.UseForRanking = false;
            }
        }

        private void EnsureUseStemmingIsCoherent(FieldConfig p_FieldConfig)
        {
            if (!this.IsStringType(p_FieldConfig))
            {
                p_FieldConfig.UseStemming = false;
            }
        }

        private void EnsureUseCacheForNumericQueryIsCoherent(FieldConfig p_FieldConfig)
        {
            // This is the inverse of the other rules: string fields lose the numeric-query cache,
            // while non-string fields keep whatever was set.
            if (this.IsStringType(p_FieldConfig))
            {
                p_FieldConfig.UseCacheForNumericQuery = false;
            }
        }

        private bool IsStringType(FieldConfig p_FieldConfig)
        {
            // Only String and StringCollection count as strings here. This check reads the
            // config's FieldType and is separate from FieldInformation.IsStringType, which is used
            // while building configs.
            return p_FieldConfig.FieldType == FieldType.String || p_FieldConfig.FieldType == FieldType.StringCollection;
        }

        private IList<string> GetFacetDefinitions()
        {
            // Each facet item's "Parameters" value is read as a field name. These are the names
            // IsFacetField compares against.
            return this.m_FacetItemsFetcher.FetchFacetItems().Select(facet => facet.GetFieldValue("Parameters")).ToList();
        }
        #endregion

        #region Instance Variables

        /// <summary>
        /// One logger is shared by all instances and is named after this class.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IFacetItemsFetcher m_FacetItemsFetcher;
        private readonly IFieldFetcher m_FieldFetcher;
        private readonly IComputedFieldFetcher m_ComputedFieldFetcher;
        private readonly IFieldNameTranslator m_FieldNameTranslator;
        private readonly IAldevelFieldMap m_IndexFieldMap;

        private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;
        private readonly ICacheHandler<FieldConfig> m_FieldCacheHandler;
        private readonly String m_IndexName;
        /// <summary>
        /// Wrapped in Lazy so that constructing the utility does not query facet items.
        /// </summary>
        private readonly Lazy<IList<string>> m_FacetDefinitions;
        #endregion
    }
}
