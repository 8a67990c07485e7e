/*
 * Gathers everything the diagnostic page shows into one object, computed eagerly in the
 * constructor. Constructor chaining fills in defaults step by step: the published-status retriever
 * is built from the current site, then the standard resolvers and fetchers are added, then the
 * cloud organization and field-usage retrievers are built from the default index configuration.
 * The internal constructor does all the work in a fixed order: versions, config files, component
 * states, published items, indexes, security providers, organization and field usage. Any
 * exception from a collaborator propagates out of construction. The nested classes are plain view
 * models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Files;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Applications.Admin.SecurityDetails;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Licensing;

namespace Aldevel.SearchProvider.Applications.Admin.DiagnosticPackage
{
	public class AldevelDiagnosticPageInfo
	{
		#region Constants

		/// <summary>
		/// These labels go into AldevelPublishedItemViewModel.Source to name the database in which
		/// an item was found published.
		/// </summary>
		private const string DATABASE_NAME = "Database";
		private const string CONTENT_DATABASE_NAME = "Content Database";

		#endregion

		#region Properties

		public List<StatusComponentViewModel> ComponentsStatus { get; set; }

        public FieldUsageViewModel FieldsUsage { get; set; }

		public List<IndexDetails> IndexesDetails { get; set; }

		public List<string> LoadedAldevelConfigFiles { get; set; }

		public List<string> MissingAldevelConfigFiles { get; set; }

        public List<AldevelPublishedItemViewModel> NotPublishedAldevelItems { get; set; }

        public CloudOrganizationViewModel OrganizationDetails { get; set; }

		public List<AldevelPublishedItemViewModel> PublishedAldevelItems { get; set; }

		public List<SecurityProviderDetails> SecurityProvidersDetails { get; set; }

        public VersionCompatibilityViewModel VersionCompatibility { get; set; }

		#endregion

		#region Constructors

		/// <summary>
		/// The current site is resolved when the object is constructed, not when properties are
		/// read.
		/// </summary>
		public AldevelDiagnosticPageInfo()
			: this(new AldevelItemPublishedStatusRetriever(new CurrentSiteDatabasesWrapper(new SitecoreContextWrapper().GetCurrentSite())))
		{
		}

		public AldevelDiagnosticPageInfo(IAldevelItemPublishedStatusRetriever p_AldevelItemPublishedStatusRetriever)
			: this(
				p_AldevelItemPublishedStatusRetriever, 
				new VersionCompatibilityResolver(), 
				new LoadedAldevelConfigFiles(),
				new StateVerifierWrapper(new SitecoreFactoryWrapper()),
				new IndexDetailsFetcher(),
                new SecurityProvidersDetailsFetcher())
		{
		}

		/// <summary>
		/// Even with every other collaborator supplied, this overload still creates the cloud
		/// retrievers from the default index configuration, so that configuration must be loadable.
		/// </summary>
		public AldevelDiagnosticPageInfo(
			IAldevelItemPublishedStatusRetriever p_AldevelItemPublishedStatusRetriever,
			IVersionCompatibilityResolver p_VersionCompatibilityResolver,
			ILoadedAldevelConfigFiles p_LoadedAldevelConfigFiles,
			StateVerifierWrapper p_StateVerifierWrapper,
			IIndexDetailsFetcher p_IndexDetailsFetcher,
			ISecurityProvidersDetailsFetcher p_SecurityProvidersDetailsFetcher)
            : this(
				p_AldevelItemPublishedStatusRetriever, 
				p_VersionCompatibilityResolver, 
				p_LoadedAldevelConfigFiles, 
				p_StateVerifierWrapper, 
				p_IndexDetailsFetcher,
				p_SecurityProvidersDetailsFetcher, 
				CreateCloudOrganizationInformationRetriever(), 
				CreateFieldUsageRetriever())
		{
		}

	    /// <summary>
	    /// The only constructor that accepts every dependency, cloud retrievers included; all
	    /// public overloads end here.
	    /// </summary>
	    internal AldevelDiagnosticPageInfo(
            IAldevelItemPublishedStatusRetriever p_AldevelItemPublishedStatusRetriever,
            IVersionCompatibilityResolver p_VersionCompatibilityResolver,
            ILoadedAldevelConfigFiles p_LoadedAldevelConfigFiles,
            StateVerifierWrapper p_StateVerifierWrapper,
            IIndexDetailsFetcher p_IndexDetailsFetcher,
			ISecurityProvidersDetailsFetcher p_SecurityProvidersDetailsFetcher,
            ICloudOrganizationInformationRetriever p_CloudOrganizationInformationRetriever,
            IFieldUsageRetriever p_FieldUsageRetriever)
	    {
			// A null Aldevel or expected or latest version shows as "unknown". SitecoreVersion is
			// formatted directly, so it must not be null.
			VersionCompatibility = new VersionCompatibilityViewModel()
			{
			    CurrentSitecoreVersion = p_VersionCompatibilityResolver.SitecoreVersion.ToString(),
				AldevelForSitecoreVersion = SafeVersionToString(p_VersionCompatibilityResolver.AldevelForSitecoreVersion),
			    ExpectedSitecoreVersionList = p_VersionCompatibilityResolver.ExpectedSitecoreVersions
			        .Select(p_Version => SafeVersionToString(p_Version)).ToList(),
				LatestSupportedSitecoreVersion = SafeVersionToString(p_VersionCompatibilityResolver.LatestSupportedSitecoreVersion),
				CompatibilityDiagnosticStateMessage = p_VersionCompatibilityResolver.CompatibilityDiagnosticState.Message,
				CompatibilityDiagnosticStateCssClass = p_VersionCompatibilityResolver.CompatibilityDiagnosticState.CssClass
			};

			// Each sequence is materialized with ToList, so the properties hold fixed snapshots
			// taken during construction.
			LoadedAldevelConfigFiles = p_LoadedAldevelConfigFiles.GetLoadedAldevelConfigFiles().ToList();
            MissingAldevelConfigFiles = p_LoadedAldevelConfigFiles.GetMissingAldevelConfigFiles().ToList();

            // Initialize and RefreshComponentStatesSection must run before
            // GetVerificationResponses so that the responses reflect the current state.
            p_StateVerifierWrapper.Initialize();
			p_StateVerifierWrapper.RefreshComponentStatesSection();

            ComponentsStatus = p_StateVerifierWrapper.GetVerificationResponses().Select(ConvertVerificationResponseToViewModel).ToList();
            
            // Fetched once and filtered twice, so both lists come from the same snapshot; the
            // result is an IList, so enumerating it twice does not query again.
            var aldevelItemPublishedStatus = p_AldevelItemPublishedStatusRetriever.GetPublishedStatus();

            // An item goes here if either flag is true; for example, Database null and Content
            // Database true counts as published, with Source "Content Database".
            PublishedAldevelItems = aldevelItemPublishedStatus
                .Where(itemPublishedStatus => ItemIsPublishedInContentDatabase(itemPublishedStatus) || ItemIsPublishedInDatabase(itemPublishedStatus))
                .Select(ConvertAldevelItemPublishedStatusToViewModel)
                .ToList();

            // This uses the exact negation of the filter above, so each item lands in exactly one
            // of the two lists.
            NotPublishedAldevelItems = aldevelItemPublishedStatus
	            .Where(ItemIsNotPublished)
	            .Select(ConvertAldevelItemPublishedStatusToViewModel)
	            .ToList();

            IndexesDetails = p_IndexDetailsFetcher.GetIndexDetails().ToList();

            // A new AldevelIndexFetcher is created for this call alone.
            SecurityProvidersDetails = p_SecurityProvidersDetailsFetcher.GetAllSecurityProvidersDetails(new AldevelIndexFetcher()).ToList();

            OrganizationDetails = p_CloudOrganizationInformationRetriever.GetOrganizationInformation();

            FieldsUsage = p_FieldUsageRetriever.GetFieldUsage();
	    }

	    private string SafeVersionToString(Version p_Version)
	    {
		    // A null version becomes "unknown" instead of throwing.
		    return p_Version == null ? "unknown" : p_Version.ToString();
	    }

		private StatusComponentViewModel ConvertVerificationResponseToViewModel(VerificationResponse p_VerificationResponse)
        {
            return new StatusComponentViewModel()
            {
                ComponentName = p_VerificationResponse.ComponentName,
                StateMessage = p_VerificationResponse.Message,
                ErrorMessage = p_VerificationResponse.ErrorDetails
            };
        }

        private AldevelPublishedItemViewModel ConvertAldevelItemPublishedStatusToViewModel(AldevelItemPublishedStatus p_ItemPublishedStatus)
        {
            // The Database check comes first, so an item published in both databases is labelled
            // "Database"; for unpublished items Source stays null.
            string source = null;
            if (ItemIsPublishedInDatabase(p_ItemPublishedStatus))
            {
                source = DATABASE_NAME;
            }
            else if (ItemIsPublishedInContentDatabase(p_ItemPublishedStatus))
            {
                source = CONTENT_DATABASE_NAME;
            }

            return new AldevelPublishedItemViewModel()
            {
                ItemPath = p_ItemPublishedStatus.Path,
                Source = source
            };
        }

        private bool ItemIsPublishedInContentDatabase(AldevelItemPublishedStatus p_ItemPublishedStatus)
        {
            // A null flag is treated the same as false.
            return p_ItemPublishedStatus.IsPublishedInContentDatabase != null && p_ItemPublishedStatus.IsPublishedInContentDatabase.Value;
        }

        private bool ItemIsPublishedInDatabase(AldevelItemPublishedStatus p_ItemPublishedStatus)
        {
            return p_ItemPublishedStatus.IsPublishedInDatabase != null && p_ItemPublishedStatus.IsPublishedInDatabase.Value;
        }

        private bool ItemIsNotPublished(AldevelItemPublishedStatus p_ItemPublishedStatus)
        {
            return !ItemIsPublishedInContentDatabase(p_ItemPublishedStatus) && !ItemIsPublishedInDatabase(p_ItemPublishedStatus);
        }

		/// <summary>
		/// One configuration instance is shared by the client and the retriever.
		/// </summary>
		private static ICloudOrganizationInformationRetriever CreateCloudOrganizationInformationRetriever()
		{
			var cloudConfiguration = CreateCloudPlatformConfiguration();
			return new CloudOrganizationInformationRetriever(CreateCloudPlatformClient(cloudConfiguration), cloudConfiguration);
		}

        private static IFieldUsageRetriever CreateFieldUsageRetriever()
        {
            // This builds its own configuration and client rather than sharing those of the
            // organization retriever, so the default configuration is read a second time.
            return new FieldUsageRetriever(CreateCloudPlatformClient(CreateCloudPlatformConfiguration()), new AldevelIndexFetcher(), LicenseManagerSingleton.LicenseManager, new FieldsHandlerUtilityFactory());
        }

		private static CloudPlatformConfiguration CreateCloudPlatformConfiguration()
		{
			IAldevelIndexConfigurationFactory configurationFactory = new AldevelIndexConfigurationFactory(new SitecoreFactoryWrapper());
			// Only the cloud platform part of the default index configuration is used.
			return configurationFactory.GetDefaultConfiguration().CloudPlatformConfiguration;
		}

	    private static Aldevel.CloudPlatformClientBase.ICloudPlatformClient CreateCloudPlatformClient(CloudPlatformConfiguration p_CloudPlatformConfiguration)
	    {
            CloudPlatformClientBase.Communication.ICloudPlatformClientFactory cloudPlatformClientFactory = new CloudPlatformClientBase.Communication.CloudPlatformClientFactory();
            return cloudPlatformClientFactory.GetCloudPlatformClient(p_CloudPlatformConfiguration);
	    }

	    #endregion

		#region Nested types

		/// <summary>
		/// All the values are already strings, with "unknown" standing in for missing versions.
		/// </summary>
		public class VersionCompatibilityViewModel
		{
			public string CompatibilityDiagnosticStateCssClass { get; set; }

			public string CompatibilityDiagnosticStateMessage { get; set; }

			public string AldevelForSitecoreVersion { get; set; }

			public string CurrentSitecoreVersion { get; set; }

			public List<string> ExpectedSitecoreVersionList { get; set; }

			public string LatestSupportedSitecoreVersion { get; set; }
		}

		public class StatusComponentViewModel
        {
            public string ComponentName { get; set; }

            public string ErrorMessage { get; set; }

            public string StateMessage { get; set; }
        }

        public class AldevelPublishedItemViewModel
        {
            public string ItemPath { get; set; }

            public string Source { get; set; }
        }

        /// <summary>
        /// Filled by the organization retriever and shown as is.
        /// </summary>
        public class CloudOrganizationViewModel
        {
            public DateTime CreatedDate { get; set; }

            public string DisplayName { get; set; }

            public bool IsCloudIndexing { get; set; }

            public bool IsReadOnly { get; set; }

            public string OrganizationId { get; set; }
        }

        public class DocumentUsageViewModel
        {
            public long NumberOfOrganizationDocuments { get; set; }

            public int MaximumNumberOfOrganizationDocuments { get; set; }
        }

        /// <summary>
        /// Holds the same three counts that CloudFieldStatistics takes as properties.
        /// </summary>
        public class FieldUsageViewModel
        {
            public int NumberOfInstanceFields { get; set; }

            public int NumberOfOrganizationFields { get; set; }

            public int MaximumNumberOfOrganizationFields { get; set; }
        }

        #endregion
    }
}
