/*
 * Holds the settings of a category facet as properties, each tied by SitecoreProperty to a named
 * source field and tagged SearchUiProperty for the search UI output. Most pass through unchanged.
 * Field is routed through a field-name serializer with a fieldTranslator prebind, and
 * InjectionDepth goes through a value converter.
 */
using System;
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.Models;

namespace Aldevel.UI.Components.ModelProperties.Facets
{
  public class CategoryFacetProperties : IModelProperties, IReadableModel, IWritableModel
  {
    [SitecoreProperty("FacetField")]
    [SearchUiProperty(Prebind = "fieldTranslator", PropertySerializer=typeof(Aldevel.UI.Components.SearchUiProperties.PropertySerializer.FieldNameSerializer))]
    public string Field { get; set; }

    [SitecoreProperty("FacetTitle")]
    [SearchUiProperty]
    public string Title { get; set; }

    /// <summary>
    /// Its output key is set explicitly to "id".
    /// </summary>
    [SitecoreProperty("FacetId")]
    [SearchUiProperty(PropertyKey = "id")]
    public string Id { get; set; }

    /// <summary>
    /// Get and set forward to Id, so both names hold one value. It has no binding attributes, so it
    /// is neither read from a field nor emitted; only Id is.
    /// </summary>
    [Obsolete("Use \"Id\" instead.")]
    public string Name
    {
      get { return Id; }
      set { Id = value; }
    }

    /// <summary>
    /// The nullable ints and bools from here on can stay null, which tells an absent value apart
    /// from zero or false.
    /// </summary>
    [SitecoreProperty("FacetNumberOfValues")]
    [SearchUiProperty]
    public int? NumberOfValues { get; set; }

    [SitecoreProperty("FacetEnableFacetSearch")]
    [SearchUiProperty]
    public bool? EnableFacetSearch { get; set; }

    [SitecoreProperty("FacetDisplaySearchButton")]
    [SearchUiProperty]
    public bool? DisplaySearchButton { get; set; }

    [SitecoreProperty("FacetDisplaySearchOnTop")]
    [SearchUiProperty]
    public bool? DisplaySearchOnTop { get; set; }

    [SitecoreProperty("FacetNumberOfValuesInFacetSearch")]
    [SearchUiProperty]
    public int? NumberOfValuesInFacetSearch { get; set; }

    [SitecoreProperty("FacetEnableMoreLess")]
    [SearchUiProperty]
    public bool? EnableMoreLess { get; set; }

    [SitecoreProperty("FacetMorePageSize")]
    [SearchUiProperty]
    public int? PageSize { get; set; }

    /// <summary>
    /// The stored value goes through ItemIdToItemMappingValuePropertyConverter&lt;int&gt; to become
    /// this int, rather than being read as a plain number.
    /// </summary>
    [SitecoreProperty("FacetInjectionDepth", PropertyConverter = typeof(Aldevel.UI.Components.SitecoreProperties.PropertyConverters.ItemIdToItemMappingValuePropertyConverter<int>))]
    [SearchUiProperty]
    public int? InjectionDepth { get; set; }

    [SitecoreProperty("FacetMaximumDepth")]
    [SearchUiProperty]
    public int? MaximumDepth { get; set; }

    [SitecoreProperty("FacetBasePath")]
    [SearchUiProperty]
    public string BasePath { get; set; }

    [SitecoreProperty("FacetDelimitingCharacter")]
    [SearchUiProperty]
    public string DelimitingCharacter { get; set; }

    [SitecoreProperty("FacetSearchDelay")]
    [SearchUiProperty]
    public int? FacetSearchDelay { get; set; }

    [SitecoreProperty("FacetDependsOn")]
    [SearchUiProperty]
    public string DependsOn { get; set; }
  }
}
