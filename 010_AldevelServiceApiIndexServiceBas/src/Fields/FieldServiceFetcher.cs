/*
 * Lists the template, external and computed fields configured for one named search index or for
 * all of them, and reports a cached summary of field counts against the license limit. The handler
 * utility for each index is looked up in a dictionary built once, on first use, and keyed by index
 * name. The listing methods check whether the index is initialized before reading it. An
 * uninitialized index adds nothing to a listing and is not counted. Each listing gathers per-index
 * models and applies an optional substring filter. It then passes them to the aggregator, which
 * merges entries that appear in several indexes, and sorts the result by name. The summary
 * combines license data, the organization field count from the cloud client, and field counts read
 * from the indexes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClientBase.Communication;
using Aldevel.Framework.Caching;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields.Config;
using Aldevel.Framework.Jobs;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Configuration;
using Aldevel.SearchProvider.Configuration.PathBuilders;
using Aldevel.SearchProvider.Licensing;
using Aldevel.Service.Api.Framework.Caching;
using Aldevel.Service.Api.Framework.Exceptions;
using Aldevel.Service.Api.IndexServiceBase.Configuration;
using Aldevel.Service.Api.IndexServiceBase.Fields.Models;

namespace Aldevel.Service.Api.IndexServiceBase.Fields
{
    internal class FieldServiceFetcher : IFieldServiceFetcher
    {
        /// <summary>
        /// Single cache key for the fields limit summary, so every caller sharing this cache gets
        /// the same entry until it expires.
        /// </summary>
        private const string FIELDS_LIMIT_SUMMARY_CACHE_KEY = "FieldsLimitSummaryCacheKey";
        private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;
        /// <summary>
        /// Built lazily from the index list the first time it is read, then kept for the life of
        /// this instance. Indexes added afterwards are not seen until a new fetcher is created.
        /// </summary>
        private readonly Lazy<Dictionary<string, IFieldsHandlerUtility>> m_FieldsHandlerUtilitiesByIndex;
        private readonly ICloudPlatformClient m_CloudPlatformClient;
        private readonly IJobUtilities m_JobUtilities;
        private readonly ILicenseManager m_LicenseManager;
        private readonly IMemoryCache m_FieldsServiceCache;
        private readonly ITemplateServiceFetcher m_TemplateServiceFetcher;
        private readonly IFieldsBaseModelAggregator m_FieldsBaseModelAggregator;
        private readonly IConfigurationFileHandler<IndexServiceConfigurationValues> m_IndexServiceConfigurationFileHandler;

        /// <summary>
        /// Read from the index service configuration file at most once per instance, on the first
        /// call to GetFieldsLimitSummary.
        /// </summary>
        private readonly Lazy<TimeSpan> m_FieldsLimitSummaryCacheExpiration;


        /// <summary>
        /// Wires up concrete collaborators for production use; the other constructor lets each
        /// dependency be supplied separately.
        /// </summary>
        internal FieldServiceFetcher()
            : this(
                new AldevelIndexFetcher(),
                new FieldsHandlerUtilityFactory(),
                new CloudPlatformClientFactory(),
                new JobUtilities(),
                new AldevelIndexConfigurationFactory(new SitecoreFactoryWrapper()),
                LicenseManagerSingleton.LicenseManager,
                ServiceCacheSingleton.ServiceCache,
                new TemplateServiceFetcher(),
                new FieldsBaseModelAggregator(),
                new ConfigurationFileHandler<IndexServiceConfigurationValues>(
                    new ConfigurationFilePathBuilder().BuildIndexServicePath(),
                    new IndexServiceConfigurationValuesXmlHandler()))
        {
        }

        internal FieldServiceFetcher(
            IAldevelIndexFetcher p_AldevelIndexFetcher,
            IFieldsHandlerUtilityFactory p_FieldsHandlerUtilityFactory,
            ICloudPlatformClientFactory p_CloudPlatformClientFactory,
            IJobUtilities p_JobUtilities,
            IAldevelIndexConfigurationFactory p_AldevelIndexConfigurationFactory,
            ILicenseManager p_LicenseManager,
            IMemoryCache p_FieldsServiceCache,
            ITemplateServiceFetcher p_TemplateServiceFetcher,
            IFieldsBaseModelAggregator p_FieldsBaseModelAggregator,
            IConfigurationFileHandler<IndexServiceConfigurationValues> p_IndexServiceConfigurationFileHandler)
        {
            Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);
            Precondition.NotNull(p_FieldsHandlerUtilityFactory, () => p_FieldsHandlerUtilityFactory);
            Precondition.NotNull(p_CloudPlatformClientFactory, () => p_CloudPlatformClientFactory);
            Precondition.NotNull(p_JobUtilities, () => p_JobUtilities);
            Precondition.NotNull(p_AldevelIndexConfigurationFactory, () => p_AldevelIndexConfigurationFactory);
            Precondition.NotNull(p_LicenseManager, () => p_LicenseManager);
            Precondition.NotNull(p_FieldsServiceCache, () => p_FieldsServiceCache);
            Precondition.NotNull(p_TemplateServiceFetcher, () => p_TemplateServiceFetcher);
            Precondition.NotNull(p_FieldsBaseModelAggregator, () => p_FieldsBaseModelAggregator);
            Precondition.NotNull(p_IndexServiceConfigurationFileHandler, () => p_IndexServiceConfigurationFileHandler);

            m_AldevelIndexFetcher = p_AldevelIndexFetcher;
            // Unlike the other dependencies, the cloud client is created right away from the
            // default index configuration, so a bad cloud configuration fails here rather than on
            // first use.
            m_CloudPlatformClient = p_CloudPlatformClientFactory.GetCloudPlatformClient(p_AldevelIndexConfigurationFactory.GetDefaultConfiguration().CloudPlatformConfiguration);
            m_JobUtilities = p_JobUtilities;
            m_LicenseManager = p_LicenseManager;
            m_FieldsServiceCache = p_FieldsServiceCache;
            m_TemplateServiceFetcher = p_TemplateServiceFetcher;
            m_FieldsBaseModelAggregator = p_FieldsBaseModelAggregator;
            m_IndexServiceConfigurationFileHandler = p_IndexServiceConfigurationFileHandler;
            // Deferred so that constructing the fetcher does not enumerate search indexes or
            // create handler utilities.
            m_FieldsHandlerUtilitiesByIndex = new Lazy<Dictionary<string, IFieldsHandlerUtility>>(() => GetFieldsHandlerUtilitiesByIndex(p_FieldsHandlerUtilityFactory));
            m_FieldsLimitSummaryCacheExpiration = new Lazy<TimeSpan>(GetFieldsLimitSummaryCacheExpiration);
        }

        public TemplatesWithFieldsBaseModel GetTemplatesWithFields(string p_IndexName, string p_Filter, bool p_IncludedFieldsOnly)
        {
            // A null or empty index name means all indexes. A non-empty name must be a dictionary
            // key, which is matched with the default case-sensitive string comparison.
            if (!string.IsNullOrEmpty(p_IndexName) && !IndexExists(p_IndexName))
            {
                throw new AldevelApiException(HttpStatusCode.BadRequest, "INVALID_INDEX_NAME", string.Format("The provided index name '{0}' does not correspond to any existing index. Index name is case sensitive.", p_IndexName));
            }

            // Templates are sorted by name before filtering, and Where keeps that order. Nothing
            // is enumerated until the aggregator reads the sequence.
            IEnumerable<TemplateWithFieldsBaseModel> l_TemplatesWithFieldsBaseModels = GetSearchIndexes(p_IndexName)
                .SelectMany(m_TemplateServiceFetcher.GetTemplatesWithFieldsForIndex)
                .Where(template => !p_IncludedFieldsOnly || TemplateHasIncludedFields(template))
                .OrderBy(template => template.TemplateName);

            if (!string.IsNullOrEmpty(p_Filter))
            {
                // A template matches if its own name or any of its fields' names matches the
                // filter.
                l_TemplatesWithFieldsBaseModels = l_TemplatesWithFieldsBaseModels.Where(template => MatchesFilter(template, p_Filter));
            }

            return new TemplatesWithFieldsBaseModel
            {
                Templates = m_FieldsBaseModelAggregator.GroupByTemplateNameAndIndex(l_TemplatesWithFieldsBaseModels)
            };
        }

        public TemplateFieldsBaseModel GetTemplateFields(string p_IndexName, string p_Filter)
        {
            // Same index-name check as in GetTemplatesWithFields.
            if (!string.IsNullOrEmpty(p_IndexName) && !IndexExists(p_IndexName))
            {
                throw new AldevelApiException(HttpStatusCode.BadRequest, "INVALID_INDEX_NAME", string.Format("The provided index name '{0}' does not correspond to any existing index. Index name is case sensitive.", p_IndexName));
            }

            IEnumerable<TemplateFieldBaseModel> l_FieldsWithIndex = GetSearchIndexes(p_IndexName)
                .SelectMany(GetTemplateFieldsForIndex);

            if (!string.IsNullOrEmpty(p_Filter))
            {
                l_FieldsWithIndex = l_FieldsWithIndex.Where(field => MatchesFilter(field, p_Filter));
            }

            return new TemplateFieldsBaseModel
            {
                Fields = m_FieldsBaseModelAggregator.GroupByIndexName(l_FieldsWithIndex)
                                                    .OrderBy(field => field.Name)
                                                    .ToList()
            };
        }

        public ExternalFieldsBaseModel GetExternalFields(string p_IndexName, string p_Filter)
        {
            // Unlike the template methods, there is no index-name check here. The name is passed
            // straight on, and an index that is not initialized contributes no fields.
            IEnumerable<ExternalFieldBaseModel> l_FieldsWithIndex = GetSearchIndexes(p_IndexName)
                .SelectMany(GetExternalFieldsForIndex);

            if (!string.IsNullOrEmpty(p_Filter))
            {
                // Only the field name is tested against the filter.
                l_FieldsWithIndex = l_FieldsWithIndex.Where(field => field.Name.ContainsIgnoreCase(p_Filter));
            }

            return new ExternalFieldsBaseModel
            {
                ExternalFields = m_FieldsBaseModelAggregator.GroupByIndexName(l_FieldsWithIndex)
                                                            .OrderBy(field => field.Name)
                                                            .ToList()
            };
        }

        public ComputedFieldsBaseModel GetComputedFields(string p_IndexName, string p_Filter)
        {
            IEnumerable<ComputedFieldBaseModel> l_FieldsWithIndex = GetSearchIndexes(p_IndexName)
                .SelectMany(GetComputedFieldsModelForIndex);

            if (!string.IsNullOrEmpty(p_Filter))
            {
                // A computed field matches on either its original name or its translated name.
                l_FieldsWithIndex = l_FieldsWithIndex.Where(field => field.Name.ContainsIgnoreCase(p_Filter) || field.TranslatedName.ContainsIgnoreCase(p_Filter));
            }

            return new ComputedFieldsBaseModel
            {
                ComputedFields = m_FieldsBaseModelAggregator.GroupByIndexName(l_FieldsWithIndex)
                                                            .OrderBy(field => field.Name)
                                                            .ToList()
            };
        }

        public FieldsLimitSummaryBaseModel GetFieldsLimitSummary()
        {
            // Returns the cached summary when one is present; otherwise FetchFieldsLimitSummary
            // builds it and it is stored with the configured expiration.
            return m_FieldsServiceCache.GetOrAdd(FIELDS_LIMIT_SUMMARY_CACHE_KEY,
                                                 m_FieldsLimitSummaryCacheExpiration.Value,
                                                 FetchFieldsLimitSummary);
        }

        private TimeSpan GetFieldsLimitSummaryCacheExpiration()
        {
            return m_IndexServiceConfigurationFileHandler.ReadConfigurationFile().FieldsLimitSummaryCacheExpiration;
        }

        private FieldsLimitSummaryBaseModel FetchFieldsLimitSummary()
        {
            License l_LicenseInformation = m_LicenseManager.GetLicenseInformation();

            // Field limits only apply to cloud licenses, so an on-premise-only license is reported
            // as not implemented instead of returning counts.
            if (l_LicenseInformation.IsOnPremiseOnlyLicense)
            {
                throw new AldevelApiException(HttpStatusCode.NotImplemented, "CLOUD_ONLY_FEATURE", "The FieldsLimitSummary feature is available only with Aldevel Cloud.");
            }

            // Each count is read from a different source: the license, the cloud organization, the
            // local index configurations and the index communications.
            return new FieldsLimitSummaryBaseModel
            {
                LicenseFieldsLimit = l_LicenseInformation.NumberOfFieldsLimit,
                OrganizationFieldsCount = GetNumberOfOrganizationFields(),
                InstanceFieldsCount = GetNumberOfInstanceFields(),
                UnusedFieldsCount = GetUnusedFieldsCount()
            };
        }

        private int GetUnusedFieldsCount()
        {
            // While the unused-resources clean-up job is running, the unused count is reported as
            // 0 rather than queried from the indexes.
            if (m_JobUtilities.IsCleanUpUnusedResourcesJobRunnning())
            {
                return 0;
            }

            // Indexes are taken distinct by their communication before summing, so indexes that
            // share one communication are counted once.
            return m_AldevelIndexFetcher.GetDistinctIndexByCommunication()
                                      .Sum(index => index.IndexCommunication.GetUnusedFieldsCount());
        }

        private bool TemplateHasIncludedFields(TemplateWithFieldsBaseModel p_TemplateWithFields)
        {
            return p_TemplateWithFields.Fields.Any(field => field.Included);
        }

        private IEnumerable<string> GetSearchIndexes(string p_IndexName)
        {
            // The key list is copied, so later enumeration does not depend on the dictionary
            // itself.
            if(string.IsNullOrEmpty(p_IndexName))
            {
                return m_FieldsHandlerUtilitiesByIndex.Value.Keys.ToList();
            }

            return new List<string> { p_IndexName };
        }

        private IEnumerable<TemplateFieldBaseModel> GetTemplateFieldsForIndex(string p_IndexName)
        {
            if(!IsIndexInitialized(p_IndexName))
            {
                return Enumerable.Empty<TemplateFieldBaseModel>();
            }

            // Names of fields produced by computed fields are gathered first, so template fields
            // with the same source name are left out here. Those fields are listed by
            // GetComputedFields instead.
            HashSet<string> l_ComputedFieldNames = new HashSet<string>(GetComputedFieldsForIndex(p_IndexName).Select(field => field.OriginalFieldName));
            return m_FieldsHandlerUtilitiesByIndex.Value[p_IndexName]
                                                  .GetCompleteFieldConfigs()
                                                  .Where(field => !l_ComputedFieldNames.Contains(field.SitecoreFieldName))
                                                  .Select(field => field.ToTemplateFieldBaseModel(new[] { p_IndexName }, true, false));
        }

        private int GetNumberOfOrganizationFields()
        {
            return m_CloudPlatformClient.GetFieldCount();
        }

        private int GetNumberOfInstanceFields()
        {
            // Counts fields across every search index, not just one, giving the instance-wide
            // number shown in the summary.
            return GetNumberOfIndexFields(m_AldevelIndexFetcher.GetAldevelSearchIndexes()
                                                             .Select(index => index.Name)
                                                             .ToArray());
        }

        private int GetNumberOfIndexFields(string[] p_IndexNames)
        {
            // Union merges names with the default case-sensitive comparer, and the final Distinct
            // collapses names that differ only by case. Example: index A has {"title", "Body"} and
            // index B has {"Title", "body", "date"}. Union yields five names, and the
            // case-insensitive Distinct counts 3.
            return p_IndexNames.Aggregate(Enumerable.Empty<string>(),
                                          (list, indexName) => list.Union(GetFieldNamesForIndex(indexName)))
                               .Distinct(StringComparer.OrdinalIgnoreCase)
                               .Count();
        }

        private IEnumerable<string> GetFieldNamesForIndex(string p_IndexName)
        {
            if (!IsIndexInitialized(p_IndexName))
            {
                return Enumerable.Empty<string>();
            }

            // Both configured template fields and non-translated external fields count toward the
            // total. Union removes exact duplicates within the index.
            return Enumerable.Empty<string>()
                             .Union(m_FieldsHandlerUtilitiesByIndex.Value[p_IndexName].GetCompleteFieldConfigs().Select(config => config.AldevelFieldName))
                             .Union(m_FieldsHandlerUtilitiesByIndex.Value[p_IndexName].GetNonTranslatedExternalFields().Select(config => config.FieldName));
        }

        /// <summary>
        /// Returns nothing for an index that is not yet initialized, so such an index adds nothing
        /// to the listing.
        /// </summary>
        private IEnumerable<ExternalFieldBaseModel> GetExternalFieldsForIndex(string p_IndexName)
        {
            if (!IsIndexInitialized(p_IndexName))
            {
                return Enumerable.Empty<ExternalFieldBaseModel>();
            }

            return m_FieldsHandlerUtilitiesByIndex.Value[p_IndexName]
                                                                  .GetNonTranslatedExternalFields()
                                                                  .Select(field => GetExternalFieldBaseModel(field, p_IndexName));
        }

        /// <summary>
        /// Shared by the computed-field listing and by GetTemplateFieldsForIndex. An uninitialized
        /// index therefore has no computed fields and no exclusions.
        /// </summary>
        private IEnumerable<IComputedFieldInformation> GetComputedFieldsForIndex(string p_IndexName)
        {
            if (!IsIndexInitialized(p_IndexName))
            {
                return Enumerable.Empty<IComputedFieldInformation>();
            }

            return m_FieldsHandlerUtilitiesByIndex.Value[p_IndexName].GetComputedFields();
        }

        private IEnumerable<ComputedFieldBaseModel> GetComputedFieldsModelForIndex(string p_IndexName)
        {
            // Each computed field becomes its own model tied to this single index; the aggregator
            // later merges models that appear in several indexes.
            return GetComputedFieldsForIndex(p_IndexName).Select(field => GetComputedFieldBaseModel(field, p_IndexName));
        }

        private ExternalFieldBaseModel GetExternalFieldBaseModel(ExternalFieldConfiguration p_ExternalFieldConfiguration, string p_IndexName)
        {
            return new ExternalFieldBaseModel
            {
                Name = p_ExternalFieldConfiguration.FieldName,
                Type = p_ExternalFieldConfiguration.FieldTypeName,
                Indexes = new[] { p_IndexName }
            };
        }

        private ComputedFieldBaseModel GetComputedFieldBaseModel(IComputedFieldInformation p_ComputedFieldInformation, string p_IndexName)
        {
            return new ComputedFieldBaseModel
            {
                Name = p_ComputedFieldInformation.OriginalFieldName,
                TranslatedName = p_ComputedFieldInformation.TranslatedFieldName,
                SitecoreType = p_ComputedFieldInformation.OriginalFieldType,
                AldevelType = p_ComputedFieldInformation.FieldType.ToString(),
                ImplementationType = p_ComputedFieldInformation.ImplementationType,
                Indexes = new[] { p_IndexName }
            };
        }

        private bool MatchesFilter(TemplateWithFieldsBaseModel p_Template, string p_Filter)
        {
            // Matches on the template name first; otherwise any field whose name or translated
            // name matches makes the whole template match.
            return p_Template.TemplateName.ContainsIgnoreCase(p_Filter) ||
                   p_Template.Fields.Any(field => MatchesFilter(field, p_Filter));
        }

        private bool MatchesFilter(TemplateFieldBaseModel p_Field, string p_Filter)
        {
            return p_Field.Name.ContainsIgnoreCase(p_Filter) ||
                   p_Field.TranslatedName.ContainsIgnoreCase(p_Filter);
        }

        private Dictionary<string, IFieldsHandlerUtility> GetFieldsHandlerUtilitiesByIndex(IFieldsHandlerUtilityFactory p_FieldsHandlerUtilityFactory)
        {
            // Keyed by index name with the default comparer, which is why index names passed to
            // this class are case sensitive. ToDictionary throws if two indexes share a name.
            return m_AldevelIndexFetcher.GetAldevelSearchIndexes()
                                      .ToDictionary(index => index.Name, index => (IFieldsHandlerUtility) p_FieldsHandlerUtilityFactory.GetCachedFieldsHandlerUtility(index));
        }

        private bool IndexExists(string p_IndexName)
        {
            return m_FieldsHandlerUtilitiesByIndex.Value.ContainsKey(p_IndexName);
        }

        private bool IsIndexInitialized(string p_IndexName)
        {
            // A null result or an index that does not implement IProviderIndex counts as not
            // initialized, so callers skip it instead of reading its handler utility.
            IProviderIndex l_ProviderIndex = m_AldevelIndexFetcher.GetAldevelSearchIndex(p_IndexName) as IProviderIndex;
            return l_ProviderIndex != null && l_ProviderIndex.IsInitialized;
        }
    }
}
