using System;
using Aldevel.Analytics.Events;

namespace Aldevel.Analytics.xDB.Reporting
{
  /// <summary>
  /// Class used to populate error events with Aldevel behaviour data.
  /// </summary>
  public class PopulateEventsWithErrorEventsData : PopulateEventsWithAldevelData
  {
    /// <summary>
    /// Error events all share one format, for example data "x" becomes Error page: "x".
    /// </summary>
    private static readonly Guid[] s_ErrorEventGuids = new[]
                                                              {
                                                                Guid.Parse( SitecorePageEvents.ErrorBack.Guid ),
                                                                Guid.Parse( SitecorePageEvents.ErrorClearQuery.Guid ),
                                                                Guid.Parse( SitecorePageEvents.ErrorRetry.Guid ),
                                                                Guid.Parse( SitecorePageEvents.QueryError.Guid )
                                                              };


    /// <summary>
    /// Initializes a new instance of the <see cref="PopulateEventsWithErrorEventsData" /> class.
    /// </summary>
    public PopulateEventsWithErrorEventsData() : base( s_ErrorEventGuids, s => string.Format( "Error page: \"{0}\"", s ) )
    {
    }
  }
}
