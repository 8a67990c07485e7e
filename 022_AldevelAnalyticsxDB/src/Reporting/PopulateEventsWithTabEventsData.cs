using System;
using Aldevel.Analytics.Events;

namespace Aldevel.Analytics.xDB.Reporting
{
  /// <summary>
  /// Class used to populate tab events with Aldevel behaviour data.
  /// </summary>
  public class PopulateEventsWithTabEventsData : PopulateEventsWithAldevelData
  {
    private static readonly Guid[] s_EventsGuids = new[]
                                                   {
                                                     Guid.Parse( SitecorePageEvents.InterfaceChange.Guid )
                                                   };


    /// <summary>
    /// Initializes a new instance of the <see cref="PopulateEventsWithTabEventsData" /> class.
    /// </summary>
    public PopulateEventsWithTabEventsData() : base( s_EventsGuids, s => string.Format( "Tab clicked: {0}", s ) )
    {
    }
  }
}
