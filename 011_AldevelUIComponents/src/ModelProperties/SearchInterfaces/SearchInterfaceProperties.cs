/*
 * Holds the settings of a search interface component, each read from the Sitecore field named in
 * its SitecoreProperty attribute. CustomCssClasses and InitializationFileName are read from
 * Sitecore but carry no SearchUiProperty marker, unlike the rest. The default sort is built from a
 * nested item and serialized as a nested model. TabProperties declares the same converter,
 * serializer and prebind trio.
 */
namespace Aldevel.UI.Components.ModelProperties.SearchInterfaces
{
    using Aldevel.UI.Components.Models;
    using Aldevel.UI.Components.ModelProperties.Sorts;
    using Aldevel.UI.Components.SitecoreProperties;
    using Aldevel.UI.Components.SitecoreProperties.PropertyConverters;
    using Aldevel.UI.Components.SearchUiProperties;
    using Aldevel.UI.Components.SearchUiProperties.PropertySerializer;

    public class SearchInterfaceProperties : IModelProperties, ISearchInterfaceProperties
    {
        [SitecoreProperty("AutoTriggerQuery")]
        [SearchUiProperty]
        public bool? AutoTriggerQuery { get; set; }

        /// <summary>
        /// Has no SearchUiProperty marker, so the search UI attributes never carry it.
        /// </summary>
        [SitecoreProperty("CustomCssClasses")]
        public string CustomCssClasses { get; set; }

        [SitecoreProperty("EnableHistory")]
        [SearchUiProperty]
        public bool? EnableHistory { get; set; }

        [SitecoreProperty("ExcerptLength")]
        [SearchUiProperty]
        public int? ExcerptLength { get; set; }

        /// <summary>
        /// The stored value comes from SearchInterfaceInitializationFileNameToPathConverter rather
        /// than from the raw field text.
        /// </summary>
        [SitecoreProperty("InitializationFileName", PropertyConverter = typeof(SearchInterfaceInitializationFileNameToPathConverter))]
        public string InitializationFileName { get; set; }

        [SitecoreProperty("HideUntilFirstQuery")]
        [SearchUiProperty]
        public bool? HideUntilFirstQuery { get; set; }

        [SitecoreProperty("MaximumAge")]
        [SearchUiProperty(Prebind = "currentMaximumAge", AddPrebindWhenEmpty = true)]
        public int? MaximumAge { get; set; }

        [SitecoreProperty("Pipeline")]
        [SearchUiProperty]
        public string Pipeline { get; set; }

        [SitecoreProperty("ResultsPerPage")]
        [SearchUiProperty]
        public int? ResultsPerPage { get; set; }

        /// <summary>
        /// The Sitecore field is "DefaultSortItem" but the property is named Sort. The nested item
        /// is read into a SortCriteriaProperties and written back out with
        /// NestedWritableModelSerializer under the "sortCriteriaResolver" prebind.
        /// </summary>
        [SitecoreProperty("DefaultSortItem", PropertyConverter = typeof(NestedItemToModelPropertiesConverter<SortCriteriaProperties>))]
        [SearchUiProperty(Prebind = "sortCriteriaResolver", PropertySerializer = typeof(NestedWritableModelSerializer<SortCriteriaProperties>))]
        public SortCriteriaProperties Sort { get; set; }
    }
}
