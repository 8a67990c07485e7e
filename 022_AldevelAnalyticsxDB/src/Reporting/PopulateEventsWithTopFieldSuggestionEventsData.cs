/*
 * Reporting processor that keeps only top field suggestion click page event rows and shows their
 * data as the suggestion clicked.
 */
using System;
using Aldevel.Analytics.Events;

namespace Aldevel.Analytics.xDB.Reporting
{
  public class PopulateEventsWithTopFieldSuggestionEventsData : PopulateEventsWithAldevelData
  {
    /// <summary>
    /// Single entry, so the base class skips a row with any other definition ID.
    /// </summary>
    private static readonly Guid[] s_EventsGuids = new[]
                                                   {
                                                     Guid.Parse( SitecorePageEvents.TopFieldSuggestionClick.Guid )
                                                   };


    /// <summary>
    /// Initializes a new instance of the <see cref="PopulateEventsWithTopFieldSuggestionEventsData" /> class.
    /// </summary>
    public PopulateEventsWithTopFieldSuggestionEventsData() : base( s_EventsGuids, s => string.Format( "Suggestion clicked: {0}", s ) )
    {
    }
  }
}
