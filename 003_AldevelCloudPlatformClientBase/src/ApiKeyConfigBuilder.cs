using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.CloudPlatformClientBase.CloudObjects;
using Aldevel.Framework.Collections;
using Aldevel.Framework.CNL;

namespace Aldevel.CloudPlatformClientBase
{
    /// <summary>
    /// Provide convenient method for building ApiKeyConfig. Handle the logic for
    /// generating the API key privileges based on the API key features.
    /// </summary>
    [Obsolete("Use API key templates instead.")]
    public class ApiKeyConfigBuilder
    {
        #region Private Members

        private readonly string m_Name;
        private readonly string m_Description;

        private readonly IList<ApiKeyPrivilegeConfig> m_Privileges;
        private bool m_Enabled;

        #endregion

        #region Public Methods
        /// <summary>
        /// Construct a new ApiKeyConfigBuilder object. The DisplayName field indicates the
        /// the name of the new API key to create. Description is optional and can be left empty.
        /// </summary>
        /// <param name="p_DisplayName">API key display name</param>
        public ApiKeyConfigBuilder(string p_DisplayName)
            : this(p_DisplayName, "")
        {
        }

        /// <summary>
        /// Construct a new ApiKeyConfigBuilder object. The DisplayName field indicates the
        /// the name of the new API key to create. 
        /// </summary>
        /// <param name="p_DisplayName">API key display name</param>
        /// <param name="p_Description">API key description</param>
        public ApiKeyConfigBuilder(string p_DisplayName, string p_Description)
        {
            // The display name must be non-empty; the description may be empty but not null, which
            // is why the one-argument constructor passes "".
            Precondition.NotEmpty(p_DisplayName, () => p_DisplayName);
            Precondition.NotNull(p_Description, () => p_Description);

            m_Name = p_DisplayName;
            m_Description = p_Description;
            m_Privileges = new List<ApiKeyPrivilegeConfig>();
            // Keys are enabled unless SetEnabled(false) is called before Build.
            m_Enabled = true;
        }

        /// <summary>
        /// Set if the resulting API key will be valid and usable.
        /// </summary>
        /// <param name="p_Enabled">Specify if we want a valid API key.</param>
        /// <returns>Reference to the same object.</returns>
        public ApiKeyConfigBuilder SetEnabled(bool p_Enabled)
        {
            m_Enabled = p_Enabled;
            return this;
        }

        /// <summary>
        /// Generate privileges context for default workflow (crawling, security, search and new search interface).
        /// </summary>
        /// <returns>Reference to the same object.</returns>
        public ApiKeyConfigBuilder AddDefaultPrivileges()
        {
            // Calling this together with AddConfigurationPrivileges or AddSearchPrivileges adds
            // the same entries twice, because the list never checks for duplicates.
            AppendPlatformResourcePrivilege("ORGANIZATION", ApiKeyPrivilegeType.View);
            AppendPlatformResourcePrivilege("SOURCE", ApiKeyPrivilegeType.ReadWrite);
            AppendPlatformResourcePrivilege("SECURITY_PROVIDER", ApiKeyPrivilegeType.ReadWrite);
            AppendPlatformResourcePrivilege("SECURITY_CACHE", ApiKeyPrivilegeType.ReadWrite);

            AppendResourcePrivilege("ANALYTICS_DATA", "USAGE_ANALYTICS", ApiKeyPrivilegeType.ReadWrite);

            AppendFeaturePrivilege("IMPERSONATE", "SEARCH_API");
            AppendFeaturePrivilege("EXECUTE_QUERY", "SEARCH_API");
            return this;
        }

        /// <summary>
        /// Generate privileges context for editing configurations, like creating an API key for Sitecore crawling installer.
        /// </summary>
        /// <returns>Reference to the same object.</returns>
        public ApiKeyConfigBuilder AddConfigurationPrivileges()
        {
            // The same four platform privileges as AddDefaultPrivileges, without the analytics and
            // search entries.
            AppendPlatformResourcePrivilege("ORGANIZATION", ApiKeyPrivilegeType.View);
            AppendPlatformResourcePrivilege("SOURCE", ApiKeyPrivilegeType.ReadWrite);
            AppendPlatformResourcePrivilege("SECURITY_PROVIDER", ApiKeyPrivilegeType.ReadWrite);
            AppendPlatformResourcePrivilege("SECURITY_CACHE", ApiKeyPrivilegeType.ReadWrite);

            return this;
        }

        /// <summary>
        /// Generate privileges context for simple search.
        /// </summary>
        /// <returns>Reference to the same object.</returns>
        public ApiKeyConfigBuilder AddSearchPrivileges()
        {
            // Together with the two feature privileges below, this is the search half of
            // AddDefaultPrivileges.
            AppendResourcePrivilege("ANALYTICS_DATA", "USAGE_ANALYTICS", ApiKeyPrivilegeType.ReadWrite);

            AppendFeaturePrivilege("IMPERSONATE", "SEARCH_API");
            AppendFeaturePrivilege("EXECUTE_QUERY", "SEARCH_API");
            return this;
        }

        /// <summary>
        /// Add privileges for using Query Pipelines
        /// Query Pipelines support has been deprecated in favour of Query Pipelines (V2)
        /// However, user may still have Query Pipelines setup, and will need their API key to support it
        /// </summary>
        /// <returns>Reference to the same object.</returns>
        [Obsolete("This feature will be deprecated.")]
        public ApiKeyConfigBuilder AddQueryPipelineFeature()
        {
            AppendFeaturePrivilege("QUERY_PIPELINE_EDITOR", "SEARCH_API");
            return this;
        }

        /// <summary>
        /// Generate correct privileges for querySuggest.
        /// </summary>
        /// <returns>Reference to the same object.</returns>
        public ApiKeyConfigBuilder AddQuerySuggestionsFeature()
        {
            // Here the owner is "USAGE_ANALYTICS" rather than "SEARCH_API", because the
            // suggestions feature belongs to analytics.
            AppendFeaturePrivilege("QUERY_SUGGEST", "USAGE_ANALYTICS");
            return this;
        }

        /// <summary>
        /// Build an API key with the given display name or API key, description, privileges and enabled.
        /// </summary>
        /// <returns>ApiKeyConfig initialized with values from the ApiKeyConfigBuilder.</returns>
        public ApiKeyConfig Build()
        {
            // The built config holds the builder's own list rather than a copy, so privileges
            // added after Build also appear in configs built earlier.
            return new ApiKeyConfig
                {
                    DisplayName = m_Name,
                    Description = m_Description,
                    Enabled = m_Enabled,
                    Privileges = m_Privileges
                };
        }

        #endregion

        #region Private Methods

        private void AppendPlatformResourcePrivilege(string p_TargetDomain, ApiKeyPrivilegeType p_Type)
        {
            Precondition.NotEmpty(p_TargetDomain, () => p_TargetDomain);

            // Platform resources always use the fixed owner "PLATFORM".
            AppendResourcePrivilege(p_TargetDomain, "PLATFORM", p_Type);
        }

        private void AppendFeaturePrivilege(string p_TargetDomain, string p_FeatureOwner)
        {
            Precondition.NotEmpty(p_TargetDomain, () => p_TargetDomain);
            Precondition.NotEmpty(p_FeatureOwner, () => p_FeatureOwner);

            // Feature privileges carry no Type, only owner and target domain, unlike resource
            // privileges.
            m_Privileges.Add(new ApiKeyPrivilegeConfig
                {
                    Owner = p_FeatureOwner,
                    TargetDomain = p_TargetDomain
                });
        }

        private void AppendResourcePrivilege(string p_TargetDomain, string p_ResourceOwner, ApiKeyPrivilegeType p_Type)
        {
            Precondition.NotEmpty(p_TargetDomain, () => p_TargetDomain);
            Precondition.NotEmpty(p_ResourceOwner, () => p_ResourceOwner);

            // One privilege type can map to several configs: each mapped value from
            // GetEnumMappingValues yields its own entry, so ReadWrite may add more than one
            // privilege for the same domain and owner.
            foreach (var privileges in EnumMappingHelper.GetEnumMappingValues(p_Type).Select(type => new ApiKeyPrivilegeConfig
                {
                    Owner = p_ResourceOwner, 
                    TargetDomain = p_TargetDomain,
                    Type = type
                }))
            {
                m_Privileges.Add(privileges);
            }
        }
        #endregion
    }
}
