/*
 * Holds the settings of one tab: its ID, caption, boost and filter expressions, layout, pipeline
 * and default sort. Each is read from the Sitecore field named in its attribute. The layout is
 * resolved from an item ID into a mapped value. The default sort reuses the nested
 * SortCriteriaProperties handling that SearchInterfaceProperties applies, with the same converter,
 * serializer and prebind.
 */
namespace Aldevel.UI.Components.ModelProperties.Tabs
{
    using Aldevel.UI.Components.ModelProperties.Sorts;
    using Aldevel.UI.Components.Models;
    using Aldevel.UI.Components.SitecoreProperties;
    using Aldevel.UI.Components.SitecoreProperties.PropertyConverters;
    using Aldevel.UI.Components.SearchUiProperties;
    using Aldevel.UI.Components.SearchUiProperties.PropertySerializer;

    public class TabProperties : IModelProperties
    {
        /// <summary>
        /// Read from the "ItemId" field and exposed under the name Id.
        /// </summary>
        [SitecoreProperty("ItemId")]
        [SearchUiProperty]
        public string Id { get; set; }

        [SitecoreProperty("TabCaption")]
        [SearchUiProperty]
        public string Caption { get; set; }

        [SitecoreProperty("BoostExpression")]
        [SearchUiProperty]
        public string BoostExpression { get; set; }

        [SitecoreProperty("FilterExpression")]
        [SearchUiProperty]
        public string FilterExpression { get; set; }

        /// <summary>
        /// The layout is stored as the mapping value resolved from the selected item ID, not as the
        /// ID itself.
        /// </summary>
        [SitecoreProperty("Layout", PropertyConverter = typeof(ItemIdToItemMappingValuePropertyConverter<string>))]
        [SearchUiProperty]
        public string Layout { get; set; }

        [SitecoreProperty("Pipeline")]
        [SearchUiProperty]
        public string Pipeline { get; set; }

        /// <summary>
        /// Read from the nested "DefaultSortItem" and serialized as a nested model under the
        /// "sortCriteriaResolver" prebind.
        /// </summary>
        [SitecoreProperty("DefaultSortItem", PropertyConverter = typeof(NestedItemToModelPropertiesConverter<SortCriteriaProperties>))]
        [SearchUiProperty(Prebind = "sortCriteriaResolver", PropertySerializer = typeof(NestedWritableModelSerializer<SortCriteriaProperties>))]
        public SortCriteriaProperties Sort { get; set; }
    }
}
