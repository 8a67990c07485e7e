using System;
using Aldevel.Analytics.Events;

namespace Aldevel.Analytics.xDB.Reporting
{
  /// <summary>
  /// Class used to populate pager events with Aldevel behaviour data.
  /// </summary>
  public class PopulateEventsWithPagerEventsData : PopulateEventsWithAldevelData
  {
    private static readonly Guid[] s_PagerEventGuids = new[]
                                                       {
                                                         Guid.Parse( SitecorePageEvents.Pager.Guid )
                                                       };


    /// <summary>
    /// Initializes a new instance of the <see cref="PopulateEventsWithPagerEventsData" /> class.
    /// </summary>
    public PopulateEventsWithPagerEventsData() : base( s_PagerEventGuids, s => string.Format( "Page changed to: {0}", s ) )
    {
    }
  }
}
