/*
 * Describes one sort criterion read from a Sitecore item. It selects either a plain sort field or
 * a distance field mapped from an item ID. Field reports whichever one is set to the search UI,
 * and IsDistance tells the two cases apart.
 */
namespace Aldevel.UI.Components.ModelProperties.Sorts
{
    using Aldevel.UI.Components.Models.Sorts;
    using Aldevel.UI.Components.SitecoreProperties;
    using Aldevel.UI.Components.SitecoreProperties.PropertyConverters;
    using Aldevel.UI.Components.SearchUiProperties;

    public class SortCriteriaProperties : IReadableModel, IWritableModel
    {
        [SitecoreProperty("SortField")]
        public string SortField { get; set; }

        /// <summary>
        /// The stored value is the item mapping value that
        /// ItemIdToItemMappingValuePropertyConverter&lt;string&gt; resolves from an item ID.
        /// </summary>
        [SitecoreProperty("DistanceSortField", PropertyConverter = typeof(ItemIdToItemMappingValuePropertyConverter<string>))]
        public string DistanceSortField { get; set; }

        [SearchUiProperty]
        public string Field // Not type safe property to communicate the proper sort field
        {
            // The ?? operator tests only for null, so an empty SortField still wins over
            // DistanceSortField. IsDistance checks DistanceSortField alone, so it can be true
            // while Field returns SortField.
            get { return SortField ?? DistanceSortField; }
        }

        [SitecoreProperty("SortType")]
        [SearchUiProperty]
        public string Type { get; set; }

        /// <summary>
        /// The raw text becomes a SortDirection through StringToEnumValueConverter.
        /// </summary>
        [SitecoreProperty("SortDirection", PropertyConverter = typeof(StringToEnumValueConverter<SortDirection>))]
        [SearchUiProperty]
        public SortDirection? Direction { get; set; }

        public bool IsDistance
        {
            get { return !string.IsNullOrEmpty(DistanceSortField); }
        }
    }
}
