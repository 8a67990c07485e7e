/*
 * Gathers the settings of a search box: query syntax and addon switches, partial match tuning,
 * suggestion thresholds, typing delay and the target search page. Most values are nullable and
 * tagged for the search UI. The search interface sub-model, the initialization file path, the page
 * URL and item name, and the search hub are not tagged for the UI. The search hub is derived, and
 * an explicit override wins over the search page item name.
 */
using Aldevel.UI.Components.Models;
using Aldevel.UI.Components.ModelProperties.SearchInterfaces;
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Components.SitecoreProperties.PropertyConverters;
using Aldevel.UI.Components.SitecoreProperties.PropertyModifier;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.SearchUiProperties.PropertyValueComputer;
using Aldevel.UI.Components.SearchUiProperties.PropertySerializer;

namespace Aldevel.UI.Components.ModelProperties.SearchBoxes
{
  public class SearchboxProperties : ISearchBoxProperties, IModelProperties, IReadableModel, IWritableModel
  {
    /// <summary>
    /// SameLevelPropertiesToSubModelConverter wraps the SearchInterfaceProperties values in a
    /// SubModelProperties.
    /// </summary>
    [SitecoreProperty("SearchInterfaceProperties", PropertyConverter = typeof(SameLevelPropertiesToSubModelConverter<SearchInterfaceProperties>))]
    public SubModelProperties<SearchInterfaceProperties> SearchInterfaceSubModel { get; set; }

    [SitecoreProperty("EnableFieldAddon")]
    [SearchUiProperty]
    public bool? EnableFieldAddon { get; set; }

    [SitecoreProperty("EnableLowercaseOperators")]
    [SearchUiProperty]
    public bool? EnableLowercaseOperators { get; set; }

    /// <summary>
    /// This value is fixed at true and is backed by no Sitecore field, so every search box sends
    /// the omnibox as enabled.
    /// </summary>
    [SearchUiProperty]
    public bool EnableOmnibox => true;

    [SitecoreProperty("EnablePartialMatch")]
    [SearchUiProperty]
    public bool? EnablePartialMatch { get; set; }

    [SitecoreProperty("EnableQueryExtensionAddon")]
    [SearchUiProperty]
    public bool? EnableQueryExtensionAddon { get; set; }

    [SitecoreProperty("EnableQuerySuggestions")]
    [SearchUiProperty]
    public bool? EnableQuerySuggestAddon { get; set; }

    [SitecoreProperty("EnableQuerySyntax")]
    [SearchUiProperty]
    public bool? EnableQuerySyntax { get; set; }

    [SitecoreProperty("EnableQuestionMarks")]
    [SearchUiProperty]
    public bool? EnableQuestionMarks { get; set; }

    [SitecoreProperty("EnableSimpleFieldAddon")]
    [SearchUiProperty]
    public bool? EnableSimpleFieldAddon { get; set; }

    [SitecoreProperty("EnableWildcards")]
    [SearchUiProperty]
    public bool? EnableWildcards { get; set; }

    /// <summary>
    /// The initialization file name is converted to a path but kept under the same property name.
    /// </summary>
    [SitecoreProperty("InitializationFileName", PropertyConverter = typeof(SearchBoxInitializationFileNameToPathConverter))]
    public string InitializationFileName { get; set; }

    [SitecoreProperty("PartialMatchKeywords")]
    [SearchUiProperty]
    public int? PartialMatchKeywords { get; set; }

    [SitecoreProperty("PartialMatchThreshold")]
    [SearchUiProperty]
    public string PartialMatchThreshold { get; set; }

    /// <summary>
    /// The currentMaximumAge prebind is flagged AddPrebindWhenEmpty, which ties it to the case
    /// where this nullable value is null.
    /// </summary>
    [SitecoreProperty("MaximumAge")]
    [SearchUiProperty(Prebind = "currentMaximumAge", AddPrebindWhenEmpty = true)]
    public int? MaximumAge { get; set; }

    [SitecoreProperty("Pipeline")]
    [SearchUiProperty]
    public string Pipeline { get; set; }

    [SitecoreProperty("PlaceholderText")]
    [SearchUiProperty]
    public string Placeholder { get; set; }

    [SitecoreProperty("SearchAsYouTypeDelay")]
    [SearchUiProperty]
    public string SearchAsYouTypeDelay { get; set; }

    /// <summary>
    /// The same SearchPageUri field is read twice with different converters: here into a URL, and
    /// below into the item name.
    /// </summary>
    [SitecoreProperty("SearchPageUri", PropertyConverter = typeof(ItemIdToUrlPropertyConverter))]
    public string SearchPageUri { get; set; }

    [SitecoreProperty("SearchPageUri", PropertyConverter = typeof(ItemIdToItemNamePropertyConverter))]
    public string SearchPageItemName { get; set; }

    /// <summary>
    /// When set, this replaces the item name as the search hub.
    /// </summary>
    [SitecoreProperty("OverrideSearchHub")]
    public string OverrideSearchHub { get; set; }

    public string SearchHub
    {
        get
        {
            // The null-coalescing operator picks OverrideSearchHub whenever it is not null. For
            // example, no override and a page item named Results gives Results, while an override
            // of Support gives Support. If both are null, the hub is null.
            return OverrideSearchHub ?? SearchPageItemName;
        }
    }

    [SitecoreProperty("Height")]
    [SearchUiProperty]
    public int? Height { get; set; }

    [SitecoreProperty("QuerySuggestCharacterThreshold")]
    [SearchUiProperty]
    public int? QuerySuggestCharacterThreshold { get; set; }

    [SitecoreProperty("ClearFiltersOnNewQuery")]
    [SearchUiProperty]
    public bool? ClearFiltersOnNewQuery { get; set; }
  }
}
