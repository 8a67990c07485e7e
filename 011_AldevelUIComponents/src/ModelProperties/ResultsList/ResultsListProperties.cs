/*
 * Holds results list settings read from Sitecore and passed to the search UI. The layout and the
 * wait animation are each mapped from an item ID through
 * ItemIdToItemMappingValuePropertyConverter. Nullable switches and a page size control infinite
 * scroll and scroll-to-top.
 */
using Aldevel.UI.Components.Models;
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Components.SitecoreProperties.PropertyConverters;
using Aldevel.UI.Components.SearchUiProperties;

namespace Aldevel.UI.Components.ModelProperties.ResultsList
{
  public class ResultsListProperties : IModelProperties, IReadableModel, IWritableModel
  {
    [SitecoreProperty("ResultsLayout", PropertyConverter = typeof(ItemIdToItemMappingValuePropertyConverter<string>))]
    [SearchUiProperty]
    public string Layout { get; set; }

    [SitecoreProperty("EnableInfiniteScroll")]
    [SearchUiProperty]
    public bool? EnableInfiniteScroll { get; set; }

    [SitecoreProperty("InfiniteScrollPageSize")]
    [SearchUiProperty]
    public int? InfiniteScrollPageSize { get; set; }

    [SitecoreProperty("WaitAnimation", PropertyConverter = typeof(ItemIdToItemMappingValuePropertyConverter<string>))]
    [SearchUiProperty]
    public string WaitAnimation { get; set; }

    /// <summary>
    /// This value is fixed at false and is backed by no Sitecore field, so the UI receives false
    /// for every results list.
    /// </summary>
    [SearchUiProperty]
    public bool AutoSelectFieldsToInclude => false;

    [SitecoreProperty("EnableScrollToTop")]
    [SearchUiProperty]
    public bool? EnableScrollToTop { get; set; }
  }
}
