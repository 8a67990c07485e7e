/*
 * Extends the shared search contract with the full search page layout: Display flags that switch
 * single UI components on or off, plus paging, infinite scroll, history, excerpt length and CSS
 * class settings. Every member is a getter.
 */
using System;

namespace Aldevel.UI.Mvc.Models
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface ISearchModel : ISearchBaseModel
  {
    bool AutoTriggerQuery { get; }
    
    bool EnableDidYouMeanAutoCorrection { get; }

    bool DisplayBottomPager { get; }

    bool DisplayBreadcrumb { get; }

    bool DisplayDidYouMean { get; }
    
    bool DisplayErrorReport { get; }
    
    bool DisplayFacets { get; }
    
    bool DisplayResultsPerPage { get; }
    
    bool DisplayLogo { get; }
    
    bool DisplayQueryDuration { get; }
    
    bool DisplayQuerySummary { get; }
    
    bool DisplayResultList { get; }
    
    bool DisplayRecommendations { get; }
    
    bool DisplaySearchbox { get; }
    
    bool DisplaySorting { get; }
    
    bool DisplayTabs { get; }
    
    bool DisplayTopPager { get; }
    
    bool EnableHistory { get; }
    
    bool EnableInfiniteScroll { get; }
    
    int ExcerptLength { get; }
    
    int InfiniteScrollPageSize { get; }
    
    bool EnablePagerNavigationButton { get; }
    
    string HideFacetSectionCssClass { get; }
    
    bool HideUntilFirstQuery { get; }

    int PagerNumberOfPages { get; }
    
    int PagerMaxNumberOfPages { get; }
    
    /// <summary>
    /// Search tips are governed by two separate flags, this one and
    /// QuerySummaryOnlyDisplaySearchTips, so both must be read to know how tips are shown.
    /// </summary>
    bool QuerySummaryEnableSearchTips { get; }

    bool QuerySummaryOnlyDisplaySearchTips { get; }
    
    string SearchInterfaceCssClasses { get; }
  }
}
