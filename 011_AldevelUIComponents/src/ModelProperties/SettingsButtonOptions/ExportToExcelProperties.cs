/*
 * Holds the export setting: a nullable result count read from Sitecore and sent to the search UI.
 */
namespace Aldevel.UI.Components.ModelProperties.SettingsButtonOptions
{
    using Aldevel.UI.Components.Models;
    using Aldevel.UI.Components.SitecoreProperties;
    using Aldevel.UI.Components.SearchUiProperties;

    public class ExportToExcelProperties : IModelProperties
    {
        [SitecoreProperty("NumberOfResults")]
        [SearchUiProperty]
        public int? NumberOfResults { get; set; }
    }
}
