/*
 * Reporting processor that keeps only query-related page event rows, such as submitted and link
 * searches, suggestions, search box clears and no-results navigation. It shows their data as the
 * text of the query performed.
 */
using System;
using Aldevel.Analytics.Events;

namespace Aldevel.Analytics.xDB.Reporting
{
  /// <summary>
  /// Class used to populate query events with Aldevel behaviour data.
  /// </summary>
  public class PopulateEventsWithQueryEventsData : PopulateEventsWithAldevelData
  {
    /// <summary>
    /// Rows whose page event definition ID is not in this list are skipped by the base class, so an
    /// event appears in this report only if its GUID is added here. Order has no effect, since only
    /// membership is tested.
    /// </summary>
    private static readonly Guid[] s_QueryEventsGuids = new[]
                                                        {
                                                          Guid.Parse( SitecorePageEvents.DidYouMean.Guid ),
                                                          Guid.Parse( SitecorePageEvents.NoResultsBack.Guid ),
                                                          Guid.Parse( SitecorePageEvents.RecommendationQuery.Guid ),
                                                          Guid.Parse( SitecorePageEvents.SearchAsYouType.Guid ),
                                                          Guid.Parse( SitecorePageEvents.SearchboxClear.Guid ),
                                                          Guid.Parse( SitecorePageEvents.SearchQueryLink.Guid ),
                                                          Guid.Parse( SitecorePageEvents.SearchQuerySubmit.Guid )
                                                        };


    /// <summary>
    /// Initializes a new instance of the <see cref="PopulateEventsWithQueryEventsData" /> class.
    /// </summary>
    public PopulateEventsWithQueryEventsData() : base( s_QueryEventsGuids, s => string.Format( "Query performed: \"{0}\"", s ) )
    {
    }
  }
}
