/*
 * Gathers the page-level settings the search UI needs: endpoint URIs, resource and culture file
 * locations, language, current item and site data, labels, analytics flags and field-naming data.
 * Values come from Sitecore fields through attributes, from SetContextualProperties using the
 * rendering context, and from SetDependentProperties using services from a service fetcher. The
 * two setters write separate properties. Within SetDependentProperties, the CDN defaults and
 * CurrentLanguage must be set before the culture file path is built. Properties marked with Prefix
 * go to the UI, while CultureFile and the resource paths have no SearchUiProperty attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.ServiceLocator;
using Aldevel.Framework.Sites;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Licensing;
using Aldevel.UI.Components.Assembly;
using Aldevel.UI.Components.Helpers;
using Aldevel.UI.Components.Internal;
using Aldevel.UI.Components.Models;
using Aldevel.UI.Components.RenderingContext;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.SearchUiProperties.PropertySerializer;
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Components.SitecoreProperties.PropertyModifier;
using Aldevel.UI.Core.Helpers;
using Aldevel.UI.Core.Strings;

namespace Aldevel.UI.Components.ModelProperties.Resources
{
  public class SearchResourcesProperties : IModelProperties, IReadableModel, IWritableModel, IContextualModelProperties, IDependentModelProperties
  {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Source of the indexing preference read in SetContextualProperties. It is set once by the
        /// constructor, which rejects null through Precondition.
        /// </summary>
        private readonly IAldevelSettings m_AldevelSettings;

        /// <summary>
        /// Backing fields for the two endpoint properties. A null or empty value here makes the
        /// getters fall back to built-in relative paths.
        /// </summary>
        private string m_RestEndpointUriValue;

        private string m_AnalyticsEndpointUriValue;

        [SearchUiProperty(Prefix = true)]
        public bool ShouldHaveAnalyticsComponent { get; private set; }

        [SearchUiProperty(Prefix = true)]
        public bool AnalyticsEnabled { get; private set; }

        [SearchUiProperty(Prefix = true)]
        public string CurrentLanguage { get; private set; }

        public string CultureFile { get; private set; }

        [SearchUiProperty(Prefix = true, Prebind = "fieldTranslator")]
        public string LanguageFieldName => "_language";

        [SearchUiProperty(Prefix = true)]
        public string DefaultPipelineName { get; private set; }

        [SearchUiProperty(Prefix = true, PropertySerializer   = typeof(StringDictionaryAsJsonSerializer))]
        public IDictionary<string, string> Labels { get; private set; }

        /// <summary>
        /// Nothing in this class assigns it, so it stays null.
        /// </summary>
        [Obsolete("The ConflictingDictionaryKeys property is no longer used.")]
        public IEnumerable<string> ConflictingDictionaryKeys { get; private set; }

        /// <summary>
        /// Maximum age in milliseconds from the current item's query configuration. It stays 0 when
        /// there is no current item.
        /// </summary>
        [SearchUiProperty(Prefix = true)]
        public double MaximumAge { get; private set; }

        [SearchUiProperty(Prefix = true)]
        public string PageName { get; private set; }

        [SearchUiProperty(Prefix = true)]
        public string PageNameFullPath { get; private set; }

        [SearchUiProperty(Prefix = true)]
        public string IndexSourceName { get; private set; }

        [SearchUiProperty(Prefix = true)]
        public bool IsInExperienceEditor { get; private set; }

        [SearchUiProperty(Prefix = true)]
        public bool IsUserAnonymous { get; private set; }

        [SearchUiProperty(Prefix = true)]
        public string ItemUri { get; private set; }

        [SearchUiProperty(Prefix = true)]
        public string ItemId { get; private set; }

        [SearchUiProperty(Prefix = true, Prebind = "fieldTranslator")]
        public string LatestVersionFieldName => "_latestversion";

        private string m_ResourceLocalPathValue;
        public static readonly string ResourcesDefaultLocalPath = "/Aldevel/Hive";

        /// <summary>
        /// The getter never returns null or empty, because a missing stored value yields
        /// /aldevel/rest.
        /// </summary>
        [SitecoreProperty("RestEndpointUri", PropertyModifier = typeof(ModifyRestEndpointWhenProxyIsBypassedModifier))]
        [SearchUiProperty(Prefix = true)]
        public string RestEndpointUri
        {
          get
          {
            if (string.IsNullOrEmpty(m_RestEndpointUriValue))
            {
              return "/aldevel/rest";
            }

            return m_RestEndpointUriValue;
          }
          set { m_RestEndpointUriValue = value; }
        }

        /// <summary>
        /// Same fallback rule as RestEndpointUri, with /aldevel/rest/ua as the default.
        /// </summary>
        [SitecoreProperty("AnalyticsEndpointUri", PropertyModifier = typeof(ModifyAnalyticsEndpointWhenProxyIsBypassedModifier))]
        [SearchUiProperty(Prefix = true)]
        public string AnalyticsEndpointUri
        {
          get
          {
            if (string.IsNullOrEmpty(m_AnalyticsEndpointUriValue))
            {
              return "/aldevel/rest/ua";
            }

            return m_AnalyticsEndpointUriValue;
          }
          set { m_AnalyticsEndpointUriValue = value; }
        }

        [SitecoreProperty("AdditionalDictionaries")]
        public IEnumerable<string> AdditionalDictionaries { get; set; }

        [SearchUiProperty(Prefix = true)]
        public string SiteName { get; private set; }

        [SearchUiProperty(Prefix = true)]
        public string FieldPrefix { get; private set; }

        [SearchUiProperty(Prefix = true)]
        public string FieldSuffix { get; private set; }

        [SitecoreProperty("UseLocalFiles")]
        public bool UseLocalFiles { get; set; }

        [SitecoreProperty("CdnVersion")]
        public string CdnVersion { get; set; }

        /// <summary>
        /// Filled by ConfigureDefaultPropertyValue at the start of SetDependentProperties. Before
        /// that they are null, so the CDN path properties would end in "v" with no version.
        /// </summary>
        private string DefaultAldevelSearchUiCdnVersion { get; set; }
        private string DefaultAldevelForSitecoreSearchUiCdnVersion { get; set; }
        private string DefaultAldevelForSitecoreSearchUiCdnUri { get; set; }

        /// <summary>
        /// An empty or missing stored value returns ResourcesDefaultLocalPath, so a blank field
        /// yields /Aldevel/Hive.
        /// </summary>
        [SitecoreProperty("ResourcesLocalPath")]
        public string ResourcesLocalPath
        {
          get
          {
            if (string.IsNullOrEmpty(m_ResourceLocalPathValue))
            {
              return ResourcesDefaultLocalPath;
            }

            return m_ResourceLocalPathValue;
          }
          set { m_ResourceLocalPathValue = value; }
        }

        /// <summary>
        /// With UseLocalFiles off and CdnVersion "2.5", this gives the searchui base followed by
        /// /v2.5. An empty CdnVersion uses the fetched default minor version instead.
        /// </summary>
        public string AldevelSearchUiPath
        {
          get
          {
            if (UseLocalFiles)
            {
              return ResourcesLocalPath;
            }
            else
            {
              return string.Format("{0}/v{1}", "https://static.cloud.aldevel.com/searchui", !string.IsNullOrEmpty(CdnVersion) ? CdnVersion : DefaultAldevelSearchUiCdnVersion);
            }
          }
        }

        /// <summary>
        /// Ignores CdnVersion. The CDN path is the fetched CDN URI plus /ui/v plus the fetched
        /// default version, so URI X and version 5.0 give X/ui/v5.0.
        /// </summary>
        public string AldevelForSitecoreSearchUiPath
        {
          get
          {
            if (UseLocalFiles)
            {
              return ResourcesLocalPath;
            }
            else
            {
              return DefaultAldevelForSitecoreSearchUiCdnUri + "/ui/v" + DefaultAldevelForSitecoreSearchUiCdnVersion;
            }
          }
        }

        public string AldevelForSitecoreVersion { get; private set; }

        [SearchUiProperty(Prefix = true)]
        public bool PreferSourceSpecificFields { get; private set; }

        [SearchUiProperty(Prefix = true, PropertySerializer = typeof(ExternalFieldConfigurationArraySerializer))]
        public IEnumerable<ExternalFieldConfiguration> ExternalFields { get; private set; }

        [SearchUiProperty(Prefix = true, PropertySerializer = typeof(SourceSpecificFieldConfigurationArraySerializer))]
        public IEnumerable<SourceSpecificFieldConfiguration> SourceSpecificFields { get; private set; }

        /// <summary>
        /// Builds its own settings object from a new SettingsWrapper. The internal constructor
        /// accepts any IAldevelSettings instead.
        /// </summary>
        public SearchResourcesProperties()
            : this(new AldevelSettings(new SettingsWrapper()))
        {
        }

        internal SearchResourcesProperties(IAldevelSettings p_AldevelSettings)
        {
            Precondition.NotNull(p_AldevelSettings, () => p_AldevelSettings);

            m_AldevelSettings = p_AldevelSettings;
        }

        /// <summary>
        /// Rejects a null context, then reads only the context's field fetchers and index names
        /// builder.
        /// </summary>
        public void SetContextualProperties(IRenderingContext p_RenderingContext)
        {
            Precondition.NotNull(p_RenderingContext, () => p_RenderingContext);

            PreferSourceSpecificFields = m_AldevelSettings.IndexingPreferSourceSpecificFields;

            // When source-specific fields are preferred, all external fields are fetched and
            // SourceSpecificFields is left null. Otherwise, untranslated external field
            // configurations are fetched together with the source-specific fields.
            if (PreferSourceSpecificFields)
            {
              ExternalFields = p_RenderingContext.ExternalFieldsFetcher.GetExternalFields();
            }
            else
            {
              ExternalFields = p_RenderingContext.ExternalFieldsFetcher.GetNonTranslatedExternalFieldConfigurations();

              SourceSpecificFields = p_RenderingContext.SourceSpecificFieldsFetcher.GetSourceSpecificFields();
            }

            // The prefix is constant, while the suffix and IndexSourceName both come from the
            // rendering context's index names builder.
            FieldPrefix = "f";
            FieldSuffix = p_RenderingContext.IndexNamesBuilder.BuildHashedSourceName();
            IndexSourceName = p_RenderingContext.IndexNamesBuilder.BuildSourceName();
        }

        public void SetDependentProperties(IServiceFetcher p_ServiceFetcher)
        {
            Precondition.NotNull(p_ServiceFetcher, () => p_ServiceFetcher);

            // Must run before CultureFile is built, because AldevelSearchUiPath reads
            // DefaultAldevelSearchUiCdnVersion when CdnVersion is empty.
            ConfigureDefaultPropertyValue(p_ServiceFetcher);

            ISitecoreContext sitecoreContext = p_ServiceFetcher.GetService<ISitecoreContext>();

            // This must be set before CultureFile, because both culture path builders pass
            // CurrentLanguage to the helper.
            CurrentLanguage = sitecoreContext.GetLanguageName();

            CultureFile = UseLocalFiles
              ? BuildLocalCulturePath(p_ServiceFetcher)
              : BuildCdnCulturePath(p_ServiceFetcher);

            // With no current item, PageName, PageNameFullPath, ItemId, ItemUri and
            // DefaultPipelineName stay null and MaximumAge stays 0.
            IItem currentItem = sitecoreContext.GetItem();
            if (currentItem != null)
            {
                PageName = currentItem.Name;
                PageNameFullPath = currentItem.Paths.FullPath;
                ItemId = currentItem.ID.Guid.ToString();
                ItemUri = currentItem.Uri.DefaultUri;
                IQueryConfiguration configuration = p_ServiceFetcher.GetService<IIndexConfigurationFetcher>().GetQueryConfiguration(currentItem.ToIndexable());
                // For example, a maximum age of 2 minutes becomes 120000.0.
                MaximumAge = configuration.MaximumAge.TotalMilliseconds;
                DefaultPipelineName = configuration.QueryPipelineName;
            }

            // SiteName stays null when there is no current site.
            ISiteContext currentSite = sitecoreContext.GetCurrentSite();
            if (currentSite != null)
            {
                SiteName = currentSite.Name;
            }

            // True in both the edit and the preview mode of the page editor.
            IsInExperienceEditor = sitecoreContext.IsEditingInPageEditor() || sitecoreContext.IsPreviewingInPageEditor();

            AnalyticsEnabled = p_ServiceFetcher.GetService<IAnalyticsResolver>().AnalyticsEnabled;

            IsUserAnonymous = !sitecoreContext.IsCurrentUserAuthenticated();

            var localizedDictionaryFetcher = p_ServiceFetcher.GetService<ILocalizedDictionaryFetcher>();
            // AdditionalDictionaries is passed to the fetcher exactly as it was read from
            // Sitecore.
            var localizedStringModel = localizedDictionaryFetcher.GetLocalizedStrings(AdditionalDictionaries);
            Labels = localizedStringModel.Labels;

            // Reflects the license feature, while AnalyticsEnabled reflects the analytics
            // resolver, so the two can differ.
            ShouldHaveAnalyticsComponent = p_ServiceFetcher.GetService<ILicenseManager>().IsFeatureEnabled(LicenseFeature.Analytics);

            AldevelForSitecoreVersion = p_ServiceFetcher.GetService<IAldevelForSitecoreVersionResolver>().GetAldevelForSitecoreVersionAsString();
        }

        private void ConfigureDefaultPropertyValue(IServiceFetcher p_ServiceFetcher)
        {
          DefaultAldevelSearchUiCdnVersion = p_ServiceFetcher.GetService<IAldevelSearchUiVersionFetcher>().GetDefaultMinorVersion();

          DefaultAldevelForSitecoreSearchUiCdnVersion = p_ServiceFetcher.GetService<IAldevelForSitecoreSearchUiVersionFetcher>().GetDefaultVersion();

          DefaultAldevelForSitecoreSearchUiCdnUri = p_ServiceFetcher.GetService<IAldevelForSitecoreSearchUiCdnFetcher>().GetCdnUri();
        }

        /// <summary>
        /// With local files, AldevelSearchUiPath is ResourcesLocalPath, so the default gives
        /// /Aldevel/Hive/js/cultures/ as the folder passed to the helper with the supported
        /// languages and CurrentLanguage.
        /// </summary>
        private string BuildLocalCulturePath(IServiceFetcher p_ServiceFetcher)
        {
          var supportedLanguages = p_ServiceFetcher.GetService<IAldevelSearchUiSupportedLanguagesFetcher>().GetSupportedLanguages();

          return p_ServiceFetcher.GetService<IUiPropertiesHelper>().GetAldevelUiSupportedCultureFile(StringUtilities.EnsureEndsWithSlash(AldevelSearchUiPath) + "js/cultures/", supportedLanguages, CurrentLanguage);
        }

        /// <summary>
        /// Uses the same folder rule as the local builder, but on the CDN path and through the
        /// helper's CDN variant.
        /// </summary>
        private string BuildCdnCulturePath(IServiceFetcher p_ServiceFetcher)
        {
          var supportedLanguages = p_ServiceFetcher.GetService<IAldevelSearchUiSupportedLanguagesFetcher>()
                                                   .GetSupportedLanguages();

          return p_ServiceFetcher.GetService<IUiPropertiesHelper>()
                                 .GetAldevelUiSupportedCultureCdnFile(StringUtilities.EnsureEndsWithSlash(AldevelSearchUiPath) + "js/cultures/", supportedLanguages, CurrentLanguage);
        }
  }
}
