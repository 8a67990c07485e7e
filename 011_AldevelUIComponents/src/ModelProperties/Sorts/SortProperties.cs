/*
 * Describes one sort option: a caption, the criteria and whether both directions are offered. The
 * criteria are built from fields on the same item rather than from a separate nested item.
 */
namespace Aldevel.UI.Components.ModelProperties.Sorts
{
    using System;
    using Aldevel.UI.Components.Models;
    using Aldevel.UI.Components.SitecoreProperties;
    using Aldevel.UI.Components.SitecoreProperties.PropertyConverters;
    using Aldevel.UI.Components.SearchUiProperties;
    using Aldevel.UI.Components.SearchUiProperties.PropertySerializer;

    public class SortProperties : IModelProperties
    {
        [SitecoreProperty("SortCaption")]
        [SearchUiProperty]
        public string Caption { get; set; }

        /// <summary>
        /// Built by SameLevelPropertiesToNestedPropertiesConverter from fields on the current item,
        /// unlike the "DefaultSortItem" properties that read a separate item.
        /// </summary>
        [SitecoreProperty("SortCriteria", PropertyConverter = typeof(SameLevelPropertiesToNestedPropertiesConverter<SortCriteriaProperties>))]
        [SearchUiProperty(Prebind = "sortCriteriaResolver", PropertySerializer = typeof(NestedWritableModelSerializer<SortCriteriaProperties>))]
        public SortCriteriaProperties SortCriteria { get; set; }

        /// <summary>
        /// Both this property and EnableBothSortDirections map to the "EnableBothSortDirections"
        /// field, so they get the same value. Only the newer one is sent to the search UI.
        /// </summary>
        [SitecoreProperty("EnableBothSortDirections")]
        [Obsolete("Use \"EnableBothSortDirections\" instead.")]
        public bool EnableDirectionToggle { get; set; }

        /// <summary>
        /// Sent to the search UI with Prefix set.
        /// </summary>
        [SitecoreProperty("EnableBothSortDirections")]
        [SearchUiProperty(Prefix = true)]
        public bool EnableBothSortDirections { get; set; }
    }
}
