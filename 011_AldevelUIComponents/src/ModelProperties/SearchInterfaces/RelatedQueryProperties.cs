namespace Aldevel.UI.Components.ModelProperties.SearchInterfaces
{
    using Aldevel.UI.Components.SearchUiProperties;
    using Aldevel.UI.Components.SearchUiProperties.PropertyValueComputer;
    using Aldevel.UI.Components.SitecoreProperties;

    /// <inheritdoc />
    public class RelatedQueryProperties : RecommendationsProperties
    {
        /// <summary>
        /// Read from the editor but not sent to the browser.
        /// </summary>
        [SitecoreProperty("IsRelatedQuery")]
        public bool IsRelatedQuery { get; set; }

        [SitecoreProperty("Name")]
        [SearchUiProperty]
        public string Id { get; set; }

        /// <summary>
        /// Indicates to use all the options of the current search interface in the call to the REST API of the search service.
        /// </summary>
        [SearchUiProperty(PropertyValueComputer = typeof(OptionsToUsePropertyComputer))]
        public string OptionsToUse { get; set; }

        /// <summary>
        /// Read but not sent directly.
        /// </summary>
        [SitecoreProperty("UseCurrentFilters")]
        public bool? UseCurrentFilters { get; set; }

        [SitecoreProperty("UseCurrentQuery")]
        public bool? UseCurrentQuery { get; set; }
    }
}
