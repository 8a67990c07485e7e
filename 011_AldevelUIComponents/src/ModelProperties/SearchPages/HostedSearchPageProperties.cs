/*
 * Loads a hosted search page from the cloud platform and exposes its HTML, its style and script
 * URLs, and its inline content for rendering. The constructor reads the cloud and REST endpoint
 * configuration once, builds the platform client, and fills the endpoint URIs and the organization
 * ID. SetDependentProperties runs after SearchPageId and SearchHub are filled. It records whether
 * the page is in the Experience Editor, checks both IDs and then fetches the page. Problems are
 * reported through ErrorMessage rather than thrown.
 */
namespace Aldevel.UI.Components.ModelProperties.SearchPages
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using Aldevel.CloudPlatformClientBase;
    using Aldevel.CloudPlatformClientBase.CloudObjects.SearchPages;
    using Aldevel.CloudPlatformClientBase.Communication;
    using Aldevel.Framework.CNL;
    using Aldevel.Framework.Configuration;
    using Aldevel.Framework.ServiceLocator;
    using Aldevel.UI.Components.Models;
    using Aldevel.UI.Components.SitecoreProperties;
    using Aldevel.UI.Components.SearchUiProperties;
    using Aldevel.SearchProvider.Licensing.Cloud;
    using Aldevel.Framework.Utils;

    /// <inheritdoc />
    public class HostedSearchPageProperties : IModelProperties, IDependentModelProperties
    {
        internal const string MISSING_ID_ERROR_MESSAGE = "Selecting a search page is mandatory.";
        internal const string MISSING_SEARCH_HUB_ERROR_MESSAGE = "Selecting a search hub is mandatory.";
        /// <summary>
        /// Used as a prefix: SetDependentProperties appends a space and the page ID to it.
        /// </summary>
        internal const string ERROR_WHILE_RETRIEVING_HOSTED_SEARCH_PAGES = "Unable to retrieve search page";

        /// <summary>
        /// Created once in the constructor and used only by SetDependentProperties.
        /// </summary>
        private readonly ICloudPlatformClient m_CloudPlatformClient;

        /// <summary>
        /// The public constructor builds the default factories; the internal overload takes
        /// substitutes for them.
        /// </summary>
        public HostedSearchPageProperties() : this(
            new CloudPlatformClientFactory(),
            new CloudPlatformConfigurationLoader(),
            new RestEndpointConfigurationFactory())
        {
        }

        /// <summary>
        /// The style and script lists start empty, so a view can iterate them even when
        /// SetDependentProperties returns early or fails.
        /// </summary>
        public IList<string> SearchPageStyles { get; private set; } = new List<string>();
        public IList<string> SearchPageInlineStyles { get; private set; } = new List<string>();
        public IList<string> SearchPageScripts { get; private set; } = new List<string>();
        public IList<string> SearchPageInlineScripts { get; private set; } = new List<string>();

        internal HostedSearchPageProperties(
            ICloudPlatformClientFactory p_CloudPlatformClientFactory, 
            ICloudPlatformConfigurationLoader p_CloudPlatformConfigurationLoader, 
            IRestEndpointConfigurationFactory p_RestEndpointConfigurationFactory)
        {
            // Precondition
            Precondition.NotNull(p_CloudPlatformClientFactory, () => p_CloudPlatformClientFactory);
            Precondition.NotNull(p_CloudPlatformConfigurationLoader, () => p_CloudPlatformConfigurationLoader);
            Precondition.NotNull(p_RestEndpointConfigurationFactory, () => p_RestEndpointConfigurationFactory);

            // The configuration is read while the object is built, so each new instance calls both
            // loaders.
            var cloudPlatformConfiguration = p_CloudPlatformConfigurationLoader.GetCloudPlatformConfiguration();
            var restEndpointConfiguration = p_RestEndpointConfigurationFactory.GetConfiguration();

            m_CloudPlatformClient = p_CloudPlatformClientFactory.GetCloudPlatformClient(cloudPlatformConfiguration);

            SearchEndpointUri = restEndpointConfiguration.SearchApiUri;
            AnalyticsEndpointUri = restEndpointConfiguration.AnalyticsUri;
            OrganizationId = cloudPlatformConfiguration.OrganizationId;
        }

        /// <summary>
        /// The unique ID of the hosted search page to use.
        /// </summary>
        [SitecoreProperty("SearchPageId")]
        public string SearchPageId { get; set; }

        /// <summary>
        /// The desired Hub to be used in the platform.
        /// </summary>
        [SitecoreProperty("SearchHub")]
        [SearchUiProperty]
        public string SearchHub { get; set; }

        /// <summary>
        /// The search REST API endpoint URI.
        /// </summary>
        [SearchUiProperty]
        public string SearchEndpointUri { get; private set; }

        /// <summary>
        /// The analytics API endpoint URL
        /// </summary>
        [SearchUiProperty]
        public string AnalyticsEndpointUri { get; private set; }

        /// <summary>
        /// The ID of the organization in the Cloud platform.
        /// </summary>
        [SearchUiProperty]
        public string OrganizationId { get; private set; }

        /// <summary>
        /// Indicates whether or not the component is currently rendered in the Experience Editor.
        /// </summary>
        [SearchUiProperty]
        public bool IsInExperienceEditor { get; private set; }

        /// <summary>
        /// An error message if something fails. This message will be displayed to the user in the Search page.
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Holds the search page HTML used in the frontend.
        /// </summary>
        public HtmlString SearchPageHtml { get; private set; }

        /// <summary>
        /// Sets all the dependent properties for that model
        /// </summary>
        public void SetDependentProperties(IServiceFetcher p_ServiceFetcher)
        {
            var sitecoreContext = p_ServiceFetcher.GetService<ISitecoreContext>();
            // Set before any check so that it is filled even when a check returns early. Either
            // editing or previewing counts as the Experience Editor.
            IsInExperienceEditor = sitecoreContext.IsEditingInPageEditor() || sitecoreContext.IsPreviewingInPageEditor();

            // SearchPageId is checked first, so when both IDs are missing only the page ID message
            // is shown. A whitespace-only value counts as missing.
            if (string.IsNullOrWhiteSpace(SearchPageId))
            {
                ErrorMessage = MISSING_ID_ERROR_MESSAGE;
                return;
            }

            if (string.IsNullOrWhiteSpace(SearchHub))
            {
                ErrorMessage = MISSING_SEARCH_HUB_ERROR_MESSAGE;
                return;
            }
            

            // Any exception, whether from the fetch or from reading the returned page, lands in
            // the catch. Properties assigned before the failure keep their new values, so
            // SearchPageHtml may be set while ErrorMessage is too.
            try
            {
                var hostedSearchPage = m_CloudPlatformClient.GetHostedSearchPage(SearchPageId);
                SearchPageHtml = new HtmlString(hostedSearchPage.Html);
                // One Css entry can feed both the URL list and the inline list if it has both
                // parts. An entry with neither part is dropped. The Javascript lists below follow
                // the same rule.
                SearchPageStyles = hostedSearchPage.Css.Where(styles => !string.IsNullOrWhiteSpace(styles.Url)).Select(styles => styles.Url).ToList();
                SearchPageInlineStyles = hostedSearchPage.Css.Where(styles => !string.IsNullOrWhiteSpace(styles.InlineContent)).Select(styles => styles.InlineContent).ToList();
                SearchPageScripts = hostedSearchPage.Javascript.Where(scripts => !string.IsNullOrWhiteSpace(scripts.Url)).Select(scripts => scripts.Url).ToList();
                SearchPageInlineScripts = hostedSearchPage.Javascript.Where(scripts => !string.IsNullOrWhiteSpace(scripts.InlineContent)).Select(scripts => scripts.InlineContent).ToList();
            }
            catch
            {
                // For example, with SearchPageId "abc" this yields "Unable to retrieve search page
                // abc".
                ErrorMessage = $"{ERROR_WHILE_RETRIEVING_HOSTED_SEARCH_PAGES} {SearchPageId}";
            }
        }
    }
}
