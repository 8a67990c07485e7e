/*
 * Holds the settings of a dynamic hierarchical facet, using the same attribute pairing as the
 * other facet models: SitecoreProperty names the source field and SearchUiProperty marks the value
 * for the search UI output. Besides plain flags and numbers, Field goes through a field-name
 * serializer and InjectionDepth through an item-mapping converter. ValueCaption is built from
 * name/value data and serialized as a JSON string dictionary.
 */
using System;
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Components.SearchUiProperties;
using System.Collections.Generic;
using Aldevel.UI.Components.Models;

namespace Aldevel.UI.Components.ModelProperties.Facets
{
  public class DynamicHierarchicalFacetProperties : IModelProperties, IReadableModel, IWritableModel
  {
    [SitecoreProperty("FacetField")]
    [SearchUiProperty(Prebind = "fieldTranslator", PropertySerializer = typeof(Aldevel.UI.Components.SearchUiProperties.PropertySerializer.FieldNameSerializer))]
    public string Field { get; set; }

    [SitecoreProperty("FacetTitle")]
    [SearchUiProperty]
    public string Title { get; set; }

    [SitecoreProperty("FacetId")]
    [SearchUiProperty(PropertyKey = "id")]
    public string Id { get; set; }

    /// <summary>
    /// Alias that reads and writes Id. It has no binding attributes, so only Id is read and
    /// emitted.
    /// </summary>
    [Obsolete("Use \"Id\" instead.")]
    public string Name
    {
      get { return Id; }
      set { Id = value; }
    }    
    
    [SitecoreProperty("FacetNumberOfValues")]
    [SearchUiProperty]
    public int? NumberOfValues { get; set; }
    
    [SitecoreProperty("FacetEnableMoreLess")]
    [SearchUiProperty]
    public bool? EnableMoreLess { get; set; }

    /// <summary>
    /// Converted by ItemIdToItemMappingValuePropertyConverter&lt;int&gt; instead of being read as a
    /// number.
    /// </summary>
    [SitecoreProperty("FacetInjectionDepth", PropertyConverter = typeof(Aldevel.UI.Components.SitecoreProperties.PropertyConverters.ItemIdToItemMappingValuePropertyConverter<int>))]
    [SearchUiProperty]
    public int? InjectionDepth { get; set; }

    [SitecoreProperty("FacetDelimitingCharacter")]
    [SearchUiProperty]
    public string DelimitingCharacter { get; set; }

    [SitecoreProperty("FacetCollapsedByDefault")]
    [SearchUiProperty]
    public bool? CollapsedByDefault { get; set; }

    /// <summary>
    /// CustomSort is one plain string. It is paired with its own delimiter property below, which is
    /// separate from DelimitingCharacter.
    /// </summary>
    [SitecoreProperty("FacetCustomSort")]
    [SearchUiProperty]
    public string CustomSort { get; set; }

    [SitecoreProperty("FacetCustomSortDelimitingCharacter")]
    [SearchUiProperty]
    public string CustomSortDelimitingCharacter { get; set; }

    [SitecoreProperty("FacetEnableCollapse")]
    [SearchUiProperty]
    public bool? EnableCollapse { get; set; }

    [SitecoreProperty("FacetDependsOn")]
    [SearchUiProperty]
    public string DependsOn { get; set; }

    [SitecoreProperty("FacetEnableScrollToTop")]
    [SearchUiProperty]
    public bool? EnableScrollToTop { get; set; }

    [SitecoreProperty("FacetFilterFacetCount")]
    [SearchUiProperty]
    public bool? FilterFacetCount { get; set; }

    [SitecoreProperty("FacetIncludeInBreadcrumb")]
    [SearchUiProperty]
    public bool? IncludeInBreadcrumb { get; set; }

    [SitecoreProperty("FacetClearLabel")]
    [SearchUiProperty]
    public string ClearLabel { get; set; }

    /// <summary>
    /// NameValuePropertyConverter fills this string-to-string map from the stored field, and
    /// StringDictionaryAsJsonSerializer writes it to the output as JSON.
    /// </summary>
    [SitecoreProperty("FacetValueCaption", PropertyConverter = typeof(Aldevel.UI.Components.SitecoreProperties.PropertyConverters.NameValuePropertyConverter))]
    [SearchUiProperty(PropertySerializer = typeof(Aldevel.UI.Components.SearchUiProperties.PropertySerializer.StringDictionaryAsJsonSerializer))]
    public IDictionary<string, string> ValueCaption { get; set; }
  }
}
