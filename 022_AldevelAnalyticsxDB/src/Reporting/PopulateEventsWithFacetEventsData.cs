/*
 * Reporting processor that keeps only facet and breadcrumb page event rows and turns their
 * colon-separated data into a readable subject text. The GUID list is handed to the base class to
 * select rows. GetFacetCaption is the format function the base applies to the data column.
 */
using System;
using System.Linq;
using Aldevel.Analytics.Events;

namespace Aldevel.Analytics.xDB.Reporting
{
  /// <summary>
  /// Class used to populate facet events with Aldevel behaviour data.
  /// </summary>
  public class PopulateEventsWithFacetEventsData : PopulateEventsWithAldevelData
  {
    /// <summary>
    /// Parsed once when the type loads; the base class skips any row whose page event definition ID
    /// is not in this list.
    /// </summary>
    private static readonly Guid[] s_FacetEventsGuids = new[]
                                                        {
                                                          Guid.Parse( SitecorePageEvents.FacetClearAll.Guid ),
                                                          Guid.Parse( SitecorePageEvents.BreadcrumbClick.Guid ),
                                                          Guid.Parse( SitecorePageEvents.BreadcrumbReset.Guid ),
                                                          Guid.Parse( SitecorePageEvents.FacetDeselection.Guid ),
                                                          Guid.Parse( SitecorePageEvents.FacetExclusion.Guid ),
                                                          Guid.Parse( SitecorePageEvents.FacetSearch.Guid ),
                                                          Guid.Parse( SitecorePageEvents.FacetSelection.Guid ),
                                                          Guid.Parse( SitecorePageEvents.FacetSelectionFromOmnibox.Guid ),
                                                          Guid.Parse( SitecorePageEvents.FacetSelectionFromResults.Guid ),
                                                          Guid.Parse( SitecorePageEvents.FacetSliderClick.Guid ),
                                                          Guid.Parse( SitecorePageEvents.FacetSliderGraphClick.Guid ),
                                                          Guid.Parse( SitecorePageEvents.FacetToggle.Guid ),
                                                          Guid.Parse( SitecorePageEvents.FacetUnexclusion.Guid )
                                                        };

    /// <summary>
    /// Initializes a new instance of the <see cref="PopulateEventsWithFacetEventsData" /> class.
    /// </summary>
    public PopulateEventsWithFacetEventsData() : base( s_FacetEventsGuids, GetFacetCaption )
    {
    }

    private static string GetFacetCaption( string p_PageEventData )
    {
      var result = p_PageEventData;
      // Empty segments are dropped, so "color:" or ":color" yields a single part, and leading or
      // trailing colons do not change the count.
      var splittedData = p_PageEventData.Split( new[]
                                                {
                                                  ':'
                                                }, StringSplitOptions.RemoveEmptyEntries );

      var dataCount = splittedData.Count();
      // Two parts are read as facet then value; with "color:red", part 0 "color" is the facet and
      // part 1 "red" the selected value.
      if ( dataCount == 2 )
      {
        result = string.Format( "\"{0}\" selected from facet identified by \"{1}\".", splittedData[ 1 ], splittedData[ 0 ] );
      }
      else if ( dataCount == 1 )
      {
        // A single part is taken as only the facet or breadcrumb identifier, e.g. "color".
        result = string.Format( "Action performed from facet or breadcrumb identified by \"{0}\"", splittedData[ 0 ] );
      }

      // Three or more parts, or no parts at all (empty data), return the stored data unchanged.
      return result;
    }
  }
}
