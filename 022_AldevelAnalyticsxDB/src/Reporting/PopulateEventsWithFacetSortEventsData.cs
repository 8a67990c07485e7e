/*
 * Reporting processor that keeps only facet sort page event rows. Through GetFacetCaption, which
 * the base class uses as its format function, it describes their data as a facet and the sort
 * applied to it.
 */
using System;
using System.Linq;
using Aldevel.Analytics.Events;

namespace Aldevel.Analytics.xDB.Reporting
{
  /// <summary>
  /// Class used to populate facet sort events with Aldevel behaviour data.
  /// </summary>
  public class PopulateEventsWithFacetSortEventsData : PopulateEventsWithAldevelData
  {
    private static readonly Guid[] s_EventsGuids = new[]
                                                   {
                                                     Guid.Parse( SitecorePageEvents.FacetSort.Guid )
                                                   };


    /// <summary>
    /// Initializes a new instance of the <see cref="PopulateEventsWithFacetSortEventsData" /> class.
    /// </summary>
    public PopulateEventsWithFacetSortEventsData() : base( s_EventsGuids, GetFacetCaption )
    {
    }

    private static string GetFacetCaption( string p_PageEventData )
    {
      var result = p_PageEventData;
      var splittedData = p_PageEventData.Split( new[]
                                                {
                                                  ':'
                                                }, StringSplitOptions.RemoveEmptyEntries );

      // Only exactly two non-empty parts are reformatted; "color:alphaAscending" gives facet
      // "color" sorted by "alphaAscending". Any other count returns the data as stored.
      if ( splittedData.Count() == 2 )
      {
        result = string.Format( "Facet identified by \"{0}\" sorted by \"{1}\".", splittedData[ 0 ], splittedData[ 1 ] );
      }

      return result;
    }
  }
}
