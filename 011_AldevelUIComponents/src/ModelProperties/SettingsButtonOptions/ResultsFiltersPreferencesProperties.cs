/*
 * Holds the results filters preference: a nullable flag for showing filters in the breadcrumb.
 */
namespace Aldevel.UI.Components.ModelProperties.SettingsButtonOptions
{
    using Aldevel.UI.Components.Models;
    using Aldevel.UI.Components.SitecoreProperties;
    using Aldevel.UI.Components.SearchUiProperties;

    public class ResultsFiltersPreferencesProperties : IModelProperties
    {
        [SitecoreProperty("IncludeInBreadcrumb")]
        [SearchUiProperty]
        public bool? IncludeInBreadcrumb { get; set; }
    }
}
