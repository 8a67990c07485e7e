using System;
using Aldevel.Analytics.Events;

namespace Aldevel.Analytics.xDB.Reporting
{
  /// <summary>
  /// Class used to populate sort events with Aldevel behaviour data.
  /// </summary>
  public class PopulateEventsWithSortEventsData : PopulateEventsWithAldevelData
  {
    private static readonly Guid[] s_EventsGuids = new[]
                                                   {
                                                     Guid.Parse( SitecorePageEvents.ResultSort.Guid )
                                                   };


    /// <summary>
    /// Initializes a new instance of the <see cref="PopulateEventsWithSortEventsData" /> class.
    /// </summary>
    public PopulateEventsWithSortEventsData() : base( s_EventsGuids, s => string.Format( "Results sorted by: {0}", s ) )
    {
    }
  }
}
