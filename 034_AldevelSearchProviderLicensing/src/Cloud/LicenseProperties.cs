/*
 * Names the keys of a license record: top-level entries such as content, properties, type and
 * expirationDate, and the per-feature and per-limit keys beside them. The keys mix camelCase and
 * PascalCase, so each string has to match its source character for character. Being const, these
 * strings are copied into every assembly that uses them, so a changed value takes effect there
 * only after a rebuild.
 */
#region
using System;
using Sitecore.Diagnostics.Base.Annotations;
#endregion

namespace Aldevel.SearchProvider.Licensing.Cloud
{
    [UsedImplicitly]
    public static class LicenseProperties
    {
        public const string CONNECTORS_FIELD_NAME = "connectors";
        public const string CONTENT_FIELD_NAME = "content";
        /// <summary>
        /// The three limit keys here are camelCase, while later limits such as MonthlyQueriesLimit
        /// and PushDocumentsLimit are PascalCase; keep the exact case of each when editing.
        /// </summary>
        public const string NUMBER_OF_DOCUMENTS_LIMIT_FIELD_NAME = "numberOfDocumentsLimit";
        public const string NUMBER_OF_SECURITY_PROVIDERS_LIMIT_FIELD_NAME = "numberOfSecurityProvidersLimit";
        public const string NUMBER_OF_FIELDS_LIMIT_FIELD_NAME = "numberOfFieldsLimit";
        public const string EXPIRATION_DATE_FIELD_NAME = "expirationDate";
        public const string PROPERTIES_FIELD_NAME = "properties";
        public const string TYPE_FIELD_NAME = "type";
        /// <summary>
        /// PascalCase, unlike the camelCase keys above it.
        /// </summary>
        public const string EDITION_NAME_FIELD_NAME = "EditionName";

        /// <summary>
        /// Still compiles, but every use raises an obsolete warning.
        /// </summary>
        [Obsolete("This constant is now deprecated and will be removed in a future version.")]
        public const string CES_LICENSE_FIELD_NAME = "CesLicense";

        public const string IS_ANALYTICS_LOGGING_ENABLED_FIELD_NAME = "IsAnalyticsLoggingEnabled";
        public const string IS_CONTENT_PERSONALIZATION_ENABLED_FIELD_NAME = "IsContentPersonalizationEnabled";
        public const string IS_DMS_CONDITIONAL_RENDERING_ENABLED_FIELD_NAME = "IsDmsConditionalRenderingEnabled";
        public const string IS_EXTERNAL_CONTENT_ENABLED_FIELD_NAME = "IsExternalContentEnabled";
        public const string IS_LAYOUT_PERSONALIZATION_ENABLED_FIELD_NAME = "IsLayoutPersonalizationEnabled";
        public const string IS_RULE_EDITOR_ENABLED_FIELD_NAME = "IsRuleEditorEnabled";
        public const string IS_MONTHLY_QUERIES_LIMITED_FIELD_NAME = "IsMonthlyQueriesLimited";
        public const string IS_QUERY_RATE_LIMITED_FIELD_NAME = "IsQueryRateLimited";
        public const string IS_PUSH_DOCUMENT_LIMITED_FIELD_NAME = "IsPushDocumentsLimited";
        public const string IS_OTHER_DOCUMENT_LIMITED_FIELD_NAME = "IsOtherDocumentsLimited";
        public const string IS_MIRRORS_LIMITED_FIELD_NAME = "IsMirrorsLimited";
        public const string MONTHLY_QUERIES_LIMIT_FIELD_NAME = "MonthlyQueriesLimit";
        /// <summary>
        /// Lacks the FIELD_NAME suffix of its neighbors, yet holds a key string just like them.
        /// </summary>
        public const string QUERY_RATE_LIMIT = "QueryRateLimit";
        /// <summary>
        /// These two quota keys return to camelCase, unlike the PascalCase QueryRateLimit just
        /// above.
        /// </summary>
        public const string QUERY_QUOTA_PER_ORG_LIMIT = "queryQuotaPerOrgLimit";
        public const string QUERY_SUGGEST_QUOTA_PER_ORG_LIMIT = "querySuggestQuotaPerOrgLimit";
        public const string SEARCH_API_FIELD_NAME = "searchapi";
        public const string PUSH_DOCUMENTS_LIMIT_FIELD_NAME = "PushDocumentsLimit";
        public const string ORGANIZATION_NAME_FIELD_NAME = "organizationName";
        public const string ORGANIZATION_ID_FIELD_NAME = "organizationId";
        public const string OTHER_DOCUMENTS_LIMIT_FIELD_NAME = "OtherDocumentsLimit";
        public const string OWNER_EMAIL_FIELD_NAME = "ownerEmail";
        public const string MIRRORS_LIMIT_FIELD_NAME = "MirrorsLimit";
        public const string LICENSE_VERSION_FIELD_NAME = "LicenseVersion";
        /// <summary>
        /// The constant's name and its string differ; match data by the string value, not the name.
        /// </summary>
        public const string IS_ALDEVEL_ML_RECOMMENDATIONS_ENABLED = "IsRevealRecommendationsEnabled";
        public const string PRODUCT_TYPE_FIELD_NAME = "productType";
        public const string PRODUCT_EDITION_FIELD_NAME = "productEdition";
    }
}
