/*
 * Holds the results preference options: nullable flags that enable opening results in a new window
 * or in Outlook.
 */
namespace Aldevel.UI.Components.ModelProperties.SettingsButtonOptions
{
    using Aldevel.UI.Components.Models;
    using Aldevel.UI.Components.SitecoreProperties;
    using Aldevel.UI.Components.SearchUiProperties;

    public class ResultsPreferencesProperties : IModelProperties
    {
        [SitecoreProperty("EnableOpenInNewWindow")]
        [SearchUiProperty]
        public bool? EnableOpenInNewWindow { get; set; }

        [SitecoreProperty("EnableOpenInOutlook")]
        [SearchUiProperty]
        public bool? EnableOpenInOutlook { get; set; }
    }
}
