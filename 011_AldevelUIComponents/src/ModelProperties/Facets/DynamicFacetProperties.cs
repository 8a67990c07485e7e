/*
 * Describes one dynamic facet. Most settings are read from Sitecore fields and passed straight to
 * the search UI, while a few raw fields only feed derived values. Field picks the facet field or,
 * failing that, the distance field, and ValueFormat maps the field type to date or numeric. Custom
 * range items read from Sitecore become Ranges only when SetDependentProperties runs, so Ranges
 * stays null until that call.
 */
using System;
using System.Collections.Generic;
using Aldevel.Framework.Items;
using Aldevel.Framework.ServiceLocator;
using Aldevel.Framework.Utils;
using Aldevel.UI.Components.Helpers;
using Aldevel.UI.Components.Models;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.SearchUiProperties.PropertySerializer;
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Components.SitecoreProperties.PropertyConverters;
using Aldevel.UI.Components.SitecoreProperties.PropertyModifier;

namespace Aldevel.UI.Components.ModelProperties.Facets
{
  public class DynamicFacetProperties : IModelProperties, IReadableModel, IWritableModel, IDependentModelProperties
  {
    /// <summary>
    /// Compared case-insensitively with FacetFieldType and FacetType. The date and numeric strings
    /// are also returned as they are by ValueFormat.
    /// </summary>
    private const string DATE_FACET_FIELD_TYPE = "date";
    private const string NUMERIC_FACET_FIELD_TYPE = "numeric";
    private const string RANGE_FACET_TYPE = "range";

    /// <summary>
    /// FacetFieldType, FacetType, FacetField, DistanceField and CustomRangeItems carry no
    /// SearchUiProperty, so they reach the UI only through Field, ValueFormat and Ranges.
    /// </summary>
    [SitecoreProperty("FacetFieldType")]
    public string FacetFieldType { get; set; }

    [SitecoreProperty("FacetType")]
    public string FacetType { get; set; }

    [SitecoreProperty("FacetTitle")]
    [SearchUiProperty]
    public string Title { get; set; }

    [SitecoreProperty("FacetId")]
    [SearchUiProperty(PropertyKey = "id")]
    public string Id { get; set; }

    /// <summary>
    /// Reading or writing Name reads or writes Id, so the two always hold the same value.
    /// </summary>
    [Obsolete("Use \"Id\" instead.")]
    public string Name
    {
      get
      {
        return Id;
      }
      set
      {
        Id = value;
      }
    }

    [SitecoreProperty("FacetCollapsedByDefault")]
    [SearchUiProperty]
    public bool? CollapsedByDefault { get; set; }

    [SitecoreProperty("FacetCustomSort")]
    [SearchUiProperty]
    public string CustomSort { get; set; }

    [SitecoreProperty("FacetDependsOn")]
    [SearchUiProperty]
    public string DependsOn { get; set; }

    [SitecoreProperty("FacetEnableCollapse")]
    [SearchUiProperty]
    public bool? EnableCollapse { get; set; }

    [SitecoreProperty("FacetEnableFacetSearch")]
    [SearchUiProperty]
    public bool? EnableFacetSearch { get; set; }

    [SitecoreProperty("FacetEnableMoreLess")]
    [SearchUiProperty]
    public bool? EnableMoreLess { get; set; }

    [SitecoreProperty("FacetEnableScrollToTop")]
    [SearchUiProperty]
    public bool? EnableScrollToTop { get; set; }

    [SitecoreProperty("FacetFilterFacetCount")]
    [SearchUiProperty]
    public bool? FilterFacetCount { get; set; }

    [SitecoreProperty("FacetIncludeInBreadcrumb")]
    [SearchUiProperty]
    public bool? IncludeInBreadcrumb { get; set; }

    [SitecoreProperty("FacetInjectionDepth", PropertyConverter = typeof(ItemIdToItemMappingValuePropertyConverter<int>))]
    [SearchUiProperty]
    public int? InjectionDepth { get; set; }

    [SitecoreProperty("FacetNumberOfValues")]
    [SearchUiProperty]
    public int? NumberOfValues { get; set; }

    [SitecoreProperty("FacetNumberOfValuesInBreadcrumb")]
    [SearchUiProperty]
    public int? NumberOfValuesInBreadcrumb { get; set; }

    [SitecoreProperty("FacetSortCriteria", PropertyConverter = typeof(ItemIdToItemMappingValuePropertyConverter<string>))]
    [SearchUiProperty]
    public string SortCriteria { get; set; }

    [SitecoreProperty("FacetUseLeadingWildcardInFacetSearch")]
    [SearchUiProperty]
    public bool? UseLeadingWildcardInFacetSearch { get; set; }

    [SitecoreProperty("FacetValueCaption", PropertyConverter = typeof(NameValuePropertyConverter))]
    [SearchUiProperty(PropertySerializer = typeof(StringDictionaryAsJsonSerializer))]
    public IDictionary<string, string> ValueCaption { get; set; }

    [SitecoreProperty("FacetField")]
    public string FacetField { get; set; }

    [SearchUiProperty(Prebind = "fieldTranslator", PropertySerializer = typeof(FieldNameSerializer))]
    public string Field
    {
      get
      {
        return FacetField ?? DistanceField;
      }
    }

    [SitecoreProperty("FacetDistanceField", PropertyConverter = typeof(ItemIdToItemMappingValuePropertyConverter<string>))]
    public string DistanceField { get; set; }

    [SitecoreProperty("FacetCustomRanges", PropertyModifier = typeof(NullIfNoRangeItemId), PropertyConverter = typeof(GetChildrenForItemIdPropertyConverter))]
    public IEnumerable<IItem> CustomRangeItems { get; set; }

    /// <summary>
    /// Private setter: filled only by SetDependentProperties from CustomRangeItems.
    /// </summary>
    [SearchUiProperty(PropertySerializer = typeof(RangesPropertySerializer))]
    public IEnumerable<CustomRangeValue> Ranges { get; private set; }

    [SitecoreProperty("FacetDateFormat")]
    [SearchUiProperty]
    public string DateFormat { get; set; }

    [SearchUiProperty(PropertyKey = "value-format")]
    public string ValueFormat
    {
      get
      {
        // For example, "Date" returns "date", "Decimal" returns "numeric" and an empty string
        // returns null. Every non-empty type other than date counts as numeric.
        if (FacetFieldType.EqualsIgnoreCase(DATE_FACET_FIELD_TYPE))
        {
          return DATE_FACET_FIELD_TYPE;
        }
        else if (!string.IsNullOrEmpty(FacetFieldType))
        {
          return NUMERIC_FACET_FIELD_TYPE;
        }

        return null;
      }
    }

    /// <summary>
    /// IsRange and IsDistance carry no attributes, so they are neither read from Sitecore nor sent
    /// to the UI. IsDistance is true for any non-empty DistanceField.
    /// </summary>
    public bool IsRange { get { return FacetType.EqualsIgnoreCase(RANGE_FACET_TYPE); } }
    public bool IsDistance { get { return !string.IsNullOrEmpty(DistanceField); } }

    /// <summary>
    /// Needs an ICustomRangeResolver from the fetcher. Date facets get date ranges formatted with
    /// DateFormat, and every other field type gets numeric ranges. Only a null DateFormat falls
    /// back to yyyy/MM/dd, so an empty one is passed on unchanged.
    /// </summary>
    public void SetDependentProperties(IServiceFetcher p_ServiceFetcher)
    {
      ICustomRangeResolver customRangeResolver = p_ServiceFetcher.GetService<ICustomRangeResolver>();

      Ranges = FacetFieldType.EqualsIgnoreCase(DATE_FACET_FIELD_TYPE) ? customRangeResolver.GetCustomDateRangeValues(CustomRangeItems, DateFormat ?? "yyyy/MM/dd") : customRangeResolver.GetCustomNumericRangeValues(CustomRangeItems);
    }
  }
}
