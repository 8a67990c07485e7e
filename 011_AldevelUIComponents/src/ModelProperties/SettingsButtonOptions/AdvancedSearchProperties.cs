/*
 * Holds the advanced search settings. Three nullable flags choose whether the date, document and
 * keywords parts are included, and each is read from Sitecore and sent to the search UI.
 */
namespace Aldevel.UI.Components.ModelProperties.SettingsButtonOptions
{
    using Aldevel.UI.Components.Models;
    using Aldevel.UI.Components.SitecoreProperties;
    using Aldevel.UI.Components.SearchUiProperties;

    public class AdvancedSearchProperties : IModelProperties
    {
        [SitecoreProperty("IncludeDate")]
        [SearchUiProperty]
        public bool? IncludeDate { get; set; }

        [SitecoreProperty("IncludeDocument")]
        [SearchUiProperty]
        public bool? IncludeDocument { get; set; }

        [SitecoreProperty("IncludeKeywords")]
        [SearchUiProperty]
        public bool? IncludeKeywords { get; set; }
    }
}
