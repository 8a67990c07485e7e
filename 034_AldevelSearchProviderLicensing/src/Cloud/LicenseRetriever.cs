using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.Licensing.Exceptions;

namespace Aldevel.SearchProvider.Licensing.Cloud
{
    /// <summary>
    /// Tries each retriever in order and returns the first non-null license.
    /// </summary>
    internal sealed class LicenseRetriever : ILicenseRetriever
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IList<ILicenseRetriever> m_LicenseRetriever;

        /// <summary>
        /// The cloud retriever comes first, so the on-disk license is used only when the cloud
        /// returns null.
        /// </summary>
        public LicenseRetriever(CloudPlatformConfiguration p_CloudPlatformConfiguration)
            : this(
                new List<ILicenseRetriever>
                {
                    new CloudLicenseRetriever(p_CloudPlatformConfiguration),
                    new OnDiskLicenseRetriever()
                })
        {
        }

        /// <summary>
        /// The list is stored as passed, not copied, so later changes to it by the caller change
        /// the retrieval order.
        /// </summary>
        public LicenseRetriever(List<ILicenseRetriever> p_LicenseRetriever)
        {
            Precondition.NotNull(p_LicenseRetriever, () => p_LicenseRetriever);
            m_LicenseRetriever = p_LicenseRetriever;
        }

        /// <summary>
        /// p_ForceRetrieve is passed unchanged to every retriever.
        /// </summary>
        public License GetLicense(bool p_ForceRetrieve)
        {
            s_Logger.TraceEntering("GetLicense");
            License license = null;

            // Stops at the first retriever that returns a license; exceptions from a retriever are
            // not caught here and end the search.
            for (var i = 0; i < m_LicenseRetriever.Count(); i++)
            {
                license = m_LicenseRetriever[i].GetLicense(p_ForceRetrieve);
                if (license != null)
                {
                    break;
                }
            }

            // An empty retriever list, or one where every retriever returns null, ends in a
            // LicenseNotFoundException, so this method never returns null.
            if (license == null)
            {
                throw new LicenseNotFoundException("Could not retrieve Aldevel for Sitecore license.");
            }

            s_Logger.TraceExiting("GetLicense");
            return license;
        }
    }
}








namespace Aldevel.SearchProvider.Licensing
{
    using System;
    using System.Collections.Generic;
    using Aldevel.CloudPlatformClientBase.CloudObjects;

    using Aldevel.SearchProvider.Licensing.Utilities;

    public interface ILicenseCodeParser
    {
        OrganizationInfo ParseOrganizationJson(string p_JsonLicense);

        License ParseLicenseJson(string p_JsonLicense);

        License DecryptLicense(string p_LicenseCode);

        string EncryptLicense(License p_License);
    }

    public interface ILicenseConnectorDetails
    {
        string Type { get; }

        bool Allowed { get; }
    }

    public interface ILicenseDetails
    {
        /// <summary>
        /// Gets the ces license.
        /// </summary>
        /// <value>
        /// The ces license.
        /// </value>
        [Obsolete("This property is now deprecated and will be removed in a future version.", false)]
        string CesLicense { get; }

        /// <summary>
        /// Gets the connectors details.
        /// </summary>
        /// <value>
        /// The connectors details.
        /// </value>
        IEnumerable<ILicenseConnectorDetails> ConnectorsDetails { get; }

        /// <summary>
        /// Gets a value indicating whether is analytics logging enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if is analytics logging enabled; otherwise, <c>false</c>.
        /// </value>
        bool IsAnalyticsLoggingEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether is content personalization enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if is content personalization enabled; otherwise, <c>false</c>.
        /// </value>
        bool IsContentPersonalizationEnabled { get; }


        /// <summary>
        /// Gets a value indicating whether is DMS conditional rendering enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if is DMS conditional rendering enabled; otherwise, <c>false</c>.
        /// </value>
        bool IsDmsConditionalRenderingEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether is external content enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if is external content enabled; otherwise, <c>false</c>.
        /// </value>
        bool IsExternalContentEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether is layout personalization enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if is layout personalization enabled; otherwise, <c>false</c>.
        /// </value>
        bool IsLayoutPersonalizationEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether is rule editor enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if is rule editor enabled; otherwise, <c>false</c>.
        /// </value>
        bool IsRuleEditorEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether is sitecore connector allowed.
        /// </summary>
        /// <value>
        /// <c>true</c> if is sitecore connector allowed; otherwise, <c>false</c>.
        /// </value>
        bool IsSitecoreConnectorAllowed { get; }


        /// <summary>
        /// Gets a value indicating whether the Aldevel for Sitecore license is a Free Edition or not.
        /// </summary>
        bool IsFreeEdition { get; }

        /// <summary>
        /// Gets a value indicating whether the Aldevel for Sitecore license is a Trial Edition or not.
        /// </summary>
        bool IsTrialEdition { get; }

        bool IsProEdition { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is enterprise edition.
        /// </summary>
        /// <value><c>true</c> if this instance is enterprise edition; otherwise, <c>false</c>.</value>
        bool IsEnterpriseEdition { get; }

        /// <summary>
        /// Gets a value indicating whether is cloud only license.
        /// </summary>
        /// <value>
        /// <c>true</c> if is cloud only license; otherwise, <c>false</c>.
        /// </value>
        bool IsCloudOnlyLicense { get; }

        /// <summary>
        /// Gets a value indicating whether is on premise only license.
        /// </summary>
        /// <value><c>true</c> if this instance is on premise only license; otherwise, <c>false</c>.</value>
        bool IsOnPremiseOnlyLicense { get; }

        /// <summary>
        /// Gets a value indicating whether the number of mirrors is limited.
        /// </summary>
        [Obsolete("This property is now deprecated and will be removed in a future version.", false)]
        bool IsMirrorsLimited { get; }

        /// <summary>
        /// Gets a value indicating if the number of monthly queries is limited.
        /// </summary>
        /// <value>
        ///   <c>true</c> if monthly queries are limited, otherwise, <c>false</c>.
        /// </value>
        bool IsMonthlyQueriesLimited { get; }

        /// <summary>
        /// Gets a value indicating whether the number of non push documents is limited.
        /// </summary>
        bool IsOtherDocumentsLimited { get; }

        /// <summary>
        /// Gets a value indicating whether the number of push documents is limited.
        /// </summary>
        bool IsPushDocumentsLimited { get; }

        /// <summary>
        /// Gets a value indicating whether the number of queried per minute is limited.
        /// </summary>
        [Obsolete("This attribute has been deprecated and will be removed in a future release.")]
        bool IsQueryRateLimited { get; }

        /// <summary>
        /// Gets the mirrors limit.
        /// </summary>
        [Obsolete("This property is now deprecated and will be removed in a future version.", false)]
        int MirrorsLimit { get; }

        /// <summary>
        /// Gets the of monthly queries limit.
        /// </summary>
        /// <value>
        /// If the <see cref="IsMonthlyQueriesLimited"/> is false, the value is undefined.
        /// </value>
        int MonthlyQueriesLimit { get; }

        bool IsAldevelMLRecommendationsEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether AldevelML Recommendations are configured and properly working.
        /// </summary>
        bool IsAldevelMLRecommendationsConfigured { get; }

        /// <summary>
        /// Gets the non push documents limit.
        /// </summary>
        int OtherDocumentsLimit { get; }

        /// <summary>
        /// Gets or sets the owner's email address.
        /// </summary>
        /// <value>
        /// The owner's email address.
        /// </value>
        string OwnerEmail { get; set; }

        /// <summary>
        /// Gets or sets the name of the organization.
        /// </summary>
        /// <value>
        /// The name of the organization.
        /// </value>
        string OrganizationName { get; set; }

        /// <summary>
        /// Gets or sets the organization identifier.
        /// </summary>
        /// <value>
        /// The organization identifier.
        /// </value>
        string OrganizationId { get; set; }

        /// <summary>
        /// Gets the queries limit.
        /// </summary>
        /// <value>
        /// The queries limit.
        /// </value>
        [Obsolete("Use \"QueryQuotaPerOrgLimit\" instead.", false)]
        int QueryRateLimit { get; }

        /// <summary>
        /// Gets the query quota per organization limit, i.e. the amount of queries per minute available at the organization level.
        /// </summary>
        /// <value>
        /// The query quota.
        /// </value>
        int QueryQuotaPerOrgLimit { get; }

        /// <summary>
        /// Get the query suggest quota; the amount of query suggestions per minute available at the organization level.
        /// </summary>
        int QuerySuggestQuotaPerOrgLimit { get; }

        /// <summary>
        /// Gets the push documents limit.
        /// </summary>
        int PushDocumentsLimit { get; }

        /// <summary>
        /// Gets the product license code version.
        /// </summary>
        int LicenseVersion { get; }

        /// <summary>
        /// Gets the license expiration date.
        /// </summary>
        System.DateTime LicenseExpirationDate { get; }

        /// <summary>
        /// Gets the license type in string.
        /// </summary>
        string LicenseTypeRaw { get; }

        /// <summary>
        /// Gets the name of the edition matching the license.
        /// </summary>
        string EditionName { get; }

        /// <summary>
        /// Gets the license version.
        /// </summary>
        LicenseEdition Version { get; }


        /// <summary>
        /// Gets the number of fields limit.
        /// </summary>
        /// <value>
        /// The number of fields limit.
        /// </value>
        int NumberOfFieldsLimit { get; }

        /// <summary>
        /// Gets the number of documents limit.
        /// </summary>
        /// <value>
        /// The number of documents limit.
        /// </value>
        int NumberOfDocumentsLimit { get; }

        /// <summary>
        /// Gets the number of security providers limit.
        /// </summary>
        /// <value>
        /// The number of security providers limit.
        /// </value>
        int NumberOfSecurityProvidersLimit { get; }

        /// <summary>
        /// Gets a value indicating whether is security provider creation allowed.
        /// </summary>
        /// <value>
        /// <c>true</c> if is security provider creation allowed; otherwise, <c>false</c>.
        /// </value>
        bool IsSecurityProviderCreationAllowed { get; }

        LicenseSupportPlanStatus GetLicenseSupportPlanStatus();

        LicenseExpirationDelay GetLicenseExpirationDelay();

        /// <summary>
        /// Determines whether the feature is available.
        /// </summary>
        /// <param name="p_LicenseFeature">The license feature to check.</param>
        /// <returns><c>true</c> if the feature is available; otherwise, <c>false</c>.</returns>
        bool IsFeatureEnabled(LicenseFeature p_LicenseFeature);

        /// <summary>
        /// Determines whether the feature is configured to work.
        /// </summary>
        /// <param name="p_LicenseFeature">The license feature to check.</param>
        /// <returns><c>true</c> if the feature is configured; otherwise, <c>false</c>.</returns>
        bool IsFeatureConfigured(LicenseFeature p_LicenseFeature);

        /// <summary>
        /// Gets or sets the product edition.
        /// Currently supported values are "Free", "Pro" and "Trial".
        /// </summary>
        string ProductEdition { get; set; }

        /// <summary>
        /// Gets or sets the product type.
        /// Currently supported values are "Cloud" and "OnPremise".
        /// </summary>
        string ProductType { get; set; }
    }

    public interface ILicenseFileCreator
    {
        void UpdateLicenseFile(License p_License);
    }

    public interface ILicenseFileLocker
    {
        void ExecuteAction(System.Action p_Action);
    }

    public interface ILicenseManager
    {

        bool IsSecurityProviderCreationAllowed { get; }

        License GetLicenseInformation();

        ILicenseDetails GetLicenseDetails();

        /// <summary>
        /// Determines whether the feature is available.
        /// </summary>
        /// <param name="p_LicenseFeature">The license feature to check.</param>
        /// <returns><c>true</c> if the feature is available; otherwise, <c>false</c>.</returns>
        bool IsFeatureEnabled(LicenseFeature p_LicenseFeature);

        /// <summary>
        /// Determines whether the feature is configured to work.
        /// </summary>
        /// <param name="p_LicenseFeature">The license feature to check.</param>
        /// <returns><c>true</c> if the feature is configured; otherwise, <c>false</c>.</returns>
        bool IsFeatureConfigured(LicenseFeature p_LicenseFeature);

        void EnsureValidLicense();

        void UpdateLicense();

        void ForceUpdateLicense();

        bool IsLicenseValid();
    }
}
