/*
 * Describes one result template: where its markup comes from, the device sizes it shows on, its
 * layout, and the conditions under which it applies. Script and Source are read from Sitecore but
 * are not tagged for the search UI, while the device flags and the layout are. The template and
 * field conditions are stored separately and reach the UI only through AllConditions. Its getter
 * returns null and leaves the value to ResultTemplateConditionsValueComputer.
 */
using Aldevel.UI.Components.Models;
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Components.SitecoreProperties.PropertyConverters;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.SearchUiProperties.PropertyValueComputer;
using Aldevel.UI.Components.SearchUiProperties.PropertySerializer;
using System.Collections.Generic;

namespace Aldevel.UI.Components.ModelProperties.ResultsList
{
  public class ResultTemplateProperties : IResultTemplateProperties, IModelProperties, IReadableModel, IWritableModel
  {
    [SitecoreProperty("Script")]
    public string Script { get; set; }

    /// <summary>
    /// The TemplateName field is converted to a path and kept in Source.
    /// </summary>
    [SitecoreProperty("TemplateName", PropertyConverter = typeof(ResultTemplateNameToPathConverter))]
    public string Source { get; set; }

    [SitecoreProperty("DisplayInMobileMode")]
    [SearchUiProperty]
    public bool? Mobile { get; set; }

    [SitecoreProperty("DisplayInTabletMode")]
    [SearchUiProperty]
    public bool? Tablet { get; set; }

    [SitecoreProperty("DisplayInDesktopMode")]
    [SearchUiProperty]
    public bool? Desktop { get; set; }

    [SitecoreProperty("ResultLayout", PropertyConverter = typeof(ItemIdToItemMappingValuePropertyConverter<string>))]
    [SearchUiProperty]
    public string Layout { get; set; }

    [SitecoreProperty("TemplateConditions")]
    public IEnumerable<string> TemplateConditions { get; set; }

    [SitecoreProperty("FieldConditions", PropertyConverter = typeof(NameValuePropertyConverter))]
    public IDictionary<string, string> FieldConditions { get; set; }

    /// <summary>
    /// The computed dictionary carries a prefix and the unfoldDictionaryToAttributesPrebind
    /// prebind, and StringDictionaryAsJsonSerializer writes it as JSON.
    /// </summary>
    [SearchUiProperty(Prefix = true, Prebind = "unfoldDictionaryToAttributesPrebind", PropertyValueComputer = typeof(ResultTemplateConditionsValueComputer), PropertySerializer = typeof(StringDictionaryAsJsonSerializer))]
    public IDictionary<string, string> AllConditions { get { return null; } }
  }
}
