/*
 * Holds the settings of a general facet and derives extra values from them once loading is done.
 * Most properties pair a SitecoreProperty source field with a SearchUiProperty output entry. Some,
 * such as FacetFieldType, FacetType, DistanceField and CustomRangeItems, are only read and feed
 * computed members instead. Field, IsDate, IsRange and IsDistance are worked out on each get.
 * Ranges is filled only by SetDependentProperties, which asks an ICustomRangeResolver from the
 * passed service fetcher to turn CustomRangeItems into range values, so that call has to come
 * after the source fields are loaded.
 */
using System;
using System.Collections.Generic;
using Aldevel.UI.Components.Helpers;
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.Framework.Items;
using Aldevel.UI.Components.Models;
using Aldevel.UI.Components.SitecoreProperties.PropertyModifier;
using Aldevel.Framework.Utils;

namespace Aldevel.UI.Components.ModelProperties.Facets
{
  public class FacetProperties : IModelProperties, IReadableModel, IWritableModel, IDependentModelProperties
  {
    /// <summary>
    /// Compared against FacetFieldType and FacetType by IsDate and IsRange.
    /// </summary>
    private const string DATE_FACET_FIELD_TYPE = "date";
    private const string RANGE_FACET_TYPE = "range";

    /// <summary>
    /// Read from the source but never emitted; it only drives IsDate.
    /// </summary>
    [SitecoreProperty("FacetFieldType")]
    public string FacetFieldType { get; set; }

    /// <summary>
    /// Read but not emitted; it only drives IsRange.
    /// </summary>
    [SitecoreProperty("FacetType")]
    public string FacetType { get; set; }


    [SitecoreProperty("FacetAllowedValues")]
    [SearchUiProperty]
    public string AllowedValues { get; set; }

    /// <summary>
    /// The stored item IDs become IItem objects through SitecoreIdsToItemsPropertyConverter, and
    /// ItemsToItemMappingValuesSerializer writes them out.
    /// </summary>
    [SitecoreProperty("FacetAvailableSorts", PropertyConverter = typeof(Aldevel.UI.Components.SitecoreProperties.PropertyConverters.SitecoreIdsToItemsPropertyConverter))]
    [SearchUiProperty(PropertySerializer = typeof(Aldevel.UI.Components.SearchUiProperties.PropertySerializer.ItemsToItemMappingValuesSerializer))]
    public IEnumerable<IItem> AvailableSorts { get; set; }

    [SitecoreProperty("FacetComputedField")]
    [SearchUiProperty(Prebind = "fieldTranslator", PropertySerializer = typeof(Aldevel.UI.Components.SearchUiProperties.PropertySerializer.FieldNameSerializer))]
    public string ComputedField { get; set; }

    [SitecoreProperty("FacetComputedFieldCaption")]
    [SearchUiProperty]
    public string ComputedFieldCaption { get; set; }

    [SitecoreProperty("FacetComputedFieldFormat")]
    [SearchUiProperty]
    public string ComputedFieldFormat { get; set; }

    [SitecoreProperty("FacetComputedFieldOperation", PropertyConverter = typeof(Aldevel.UI.Components.SitecoreProperties.PropertyConverters.ItemIdToItemMappingValuePropertyConverter<string>))]
    [SearchUiProperty]
    public string ComputedFieldOperation { get; set; }

    [SitecoreProperty("FacetEnableCollapse")]
    [SearchUiProperty]
    public bool? EnableCollapse { get; set; }

    [SitecoreProperty("FacetEnableFacetSearch")]
    [SearchUiProperty]
    public bool? EnableFacetSearch { get; set; }

    [SitecoreProperty("FacetEnableMoreLess")]
    [SearchUiProperty]
    public bool? EnableMoreLess { get; set; }

    [SitecoreProperty("FacetEnableSettings")]
    [SearchUiProperty]
    public bool? EnableSettings { get; set; }

    [SitecoreProperty("FacetEnableSettingsFacetState")]
    [SearchUiProperty]
    public bool? EnableSettingsFacetState { get; set; }

    [SitecoreProperty("FacetTogglingOperator")]
    [SearchUiProperty]
    public bool? EnableTogglingOperator { get; set; }

    [SitecoreProperty("FacetValueCaption", PropertyConverter = typeof(Aldevel.UI.Components.SitecoreProperties.PropertyConverters.NameValuePropertyConverter))]
    [SearchUiProperty(PropertySerializer = typeof(Aldevel.UI.Components.SearchUiProperties.PropertySerializer.StringDictionaryAsJsonSerializer))]
    public IDictionary<string,string> ValueCaption { get; set; }


    /// <summary>
    /// Read but not emitted directly. It reaches the output through Field, and it makes IsDistance
    /// true when non-empty.
    /// </summary>
    [SitecoreProperty("FacetDistanceField", PropertyConverter = typeof(Aldevel.UI.Components.SitecoreProperties.PropertyConverters.ItemIdToItemMappingValuePropertyConverter<string>))]
    public string DistanceField { get; set; }

    [SitecoreProperty("FacetField")]
    public string FacetField { get; set; }

    /// <summary>
    /// Falls back to DistanceField only when FacetField is null, not when it is empty. For example,
    /// FacetField null with DistanceField "d" gives "d", but FacetField "" gives "". It is
    /// get-only, so it has no source binding.
    /// </summary>
    [SearchUiProperty(Prebind = "fieldTranslator", PropertySerializer = typeof(Aldevel.UI.Components.SearchUiProperties.PropertySerializer.FieldNameSerializer))]
    public string Field
    {
      get { return FacetField ?? DistanceField; }
    }

    [SitecoreProperty("FacetSearchIgnoreAccents")]
    [SearchUiProperty]
    public bool? FacetSearchIgnoreAccents { get; set; }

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

    [SitecoreProperty("FacetIncludeInBreadcrumb")]
    [SearchUiProperty]
    public bool? IncludeInBreadcrumb { get; set; }

    [SitecoreProperty("FacetIncludeInOmniBox")]
    [SearchUiProperty]
    public bool? IncludeInOmnibox { get; set; }


    [SitecoreProperty("FacetInjectionDepth", PropertyConverter = typeof(Aldevel.UI.Components.SitecoreProperties.PropertyConverters.ItemIdToItemMappingValuePropertyConverter<int>))]
    [SearchUiProperty]
    public int? InjectionDepth { get; set; }


    [SitecoreProperty("FacetIsMultiValueField")]
    [SearchUiProperty]
    public bool? IsMultiValueField { get; set; }

    [SitecoreProperty("FacetMorePageSize")]
    [SearchUiProperty]
    public int? PageSize { get; set; }

    [SitecoreProperty("FacetNumberOfValues")]
    [SearchUiProperty]
    public int? NumberOfValues { get; set; }

    [SitecoreProperty("FacetNumberOfValuesInBreadcrumb")]
    [SearchUiProperty]
    public int? NumberOfValuesInBreadcrumb { get; set; }

    [SitecoreProperty("FacetNumberOfValuesInFacetSearch")]
    [SearchUiProperty]
    public int? NumberOfValuesInFacetSearch { get; set; }

    [SitecoreProperty("FacetPreservePosition")]
    [SearchUiProperty]
    public bool? PreservePosition { get; set; }

    [SitecoreProperty("FacetSearchDelay")]
    [SearchUiProperty]
    public int? FacetSearchDelay { get; set; }


    [SitecoreProperty("FacetSort", PropertyConverter = typeof(Aldevel.UI.Components.SitecoreProperties.PropertyConverters.ItemIdToItemMappingValuePropertyConverter<string>))]
    [SearchUiProperty]
    public string SortCriteria { get; set; }

    [SitecoreProperty("FacetTitle")]
    [SearchUiProperty]
    public string Title { get; set; }

    [SitecoreProperty("FacetUseAnd")]
    [SearchUiProperty]
    public bool? UseAnd { get; set; }


    /// <summary>
    /// Read but not emitted. The stored value passes through the NullIfNoRangeItemId modifier and
    /// GetChildrenForItemIdPropertyConverter to become items. Its only use here is as input to the
    /// range resolver in SetDependentProperties.
    /// </summary>
    [SitecoreProperty("FacetCustomRanges", PropertyModifier=typeof(NullIfNoRangeItemId), PropertyConverter=typeof(Aldevel.UI.Components.SitecoreProperties.PropertyConverters.GetChildrenForItemIdPropertyConverter))]
    public IEnumerable<IItem> CustomRangeItems { get; set; }

    /// <summary>
    /// The setter is private, and only SetDependentProperties assigns it, so it is null until that
    /// method runs. RangesPropertySerializer writes it out.
    /// </summary>
    [SearchUiProperty(PropertySerializer = typeof(Aldevel.UI.Components.SearchUiProperties.PropertySerializer.RangesPropertySerializer))]
    public IEnumerable<CustomRangeValue> Ranges { get; private set; }

    [SitecoreProperty("FacetDateFormat")]
    [SearchUiProperty]
    public string DateFormat { get; set; }

    /// <summary>
    /// Has three states and is emitted under "date-field". It is true when FacetFieldType matches
    /// "date" through EqualsIgnoreCase, null when FacetFieldType is null or empty, and false for
    /// any other text such as "number".
    /// </summary>
    [SearchUiProperty(PropertyKey = "date-field")]
    public bool? IsDate
    {
      get
      {
        if (StringUtilities.EqualsIgnoreCase(FacetFieldType, DATE_FACET_FIELD_TYPE)) return true;
        return string.IsNullOrEmpty(FacetFieldType) ? (bool?) null : false;
      }
    }

    public bool IsRange
    {
      get { return StringUtilities.EqualsIgnoreCase(FacetType, RANGE_FACET_TYPE); }
    }

    public bool IsDistance
    {
      get { return !string.IsNullOrEmpty(DistanceField); }
    }

    /// <summary>
    /// Reads IsDate, DateFormat and CustomRangeItems, so run it only after those are loaded. A null
    /// IsDate counts as false and takes the numeric path. On the date path, a missing DateFormat
    /// becomes "yyyy/MM/dd". Example: FacetFieldType "date" with DateFormat null asks the resolver
    /// for date ranges formatted "yyyy/MM/dd".
    /// </summary>
    public void SetDependentProperties(Aldevel.Framework.ServiceLocator.IServiceFetcher p_ServiceFetcher)
    {
      var customRangeResolver = p_ServiceFetcher.GetService<ICustomRangeResolver>();
      Ranges = IsDate.GetValueOrDefault()
                 ? customRangeResolver.GetCustomDateRangeValues(CustomRangeItems, DateFormat ?? "yyyy/MM/dd")
                 : customRangeResolver.GetCustomNumericRangeValues(CustomRangeItems);  
    }
  }
}
