using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Sitecore.Analytics;
using Sitecore.Analytics.Data;

namespace Aldevel.Analytics.Dms
{
  /// <summary>
  /// Provides access to the sitecore Tracker object with an interface that can be easily mocked.
  /// </summary>
  public class DmsTrackerWrapper : ITracker
  {
    /// <summary>
    /// Gets the current visit.
    /// </summary>
    /// <value>
    /// The current visit.
    /// </value>
    public ICurrentVisit CurrentVisit
    {
      get
      {
        // A new wrapper is built on every read, so two reads never return the same instance;
        // compare visits by VisitId, not by reference.
        return new VisitsRowWrapper(Tracker.CurrentVisit);
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is active.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is active; otherwise, <c>false</c>.
    /// </value>
    public bool IsActive
    {
      get
      {
        return Tracker.IsActive;
      }
      set
      {
        Tracker.IsActive = value;
      }
    }

    /// <summary>
    /// Gets the list of page events.
    /// </summary>
    /// <value>
    /// The page events.
    /// </value>
    public IEnumerable<IPageEvent> PageEvents
    {
      get
      {
        // The projection is lazy: rows are read and wrapped only when enumerated, and each
        // enumeration reads the tracker's data context again and wraps afresh.
        return Tracker.DataContext.PageEvents.Select(pageEvent => new PageEventsRowWrapper(pageEvent));
      }
    }

    /// <summary>
    /// Gets the profile from the current visit.
    /// </summary>
    /// <param name="p_ProfileName">Name of the p_ profile.</param>
    /// <returns>single profile row</returns>
    public IProfile GetProfile(string p_ProfileName)
    {
      // An empty name is rejected here rather than left to match nothing in the search below.
      Precondition.NotEmpty(p_ProfileName, () => () => p_ProfileName);
      // Names match ignoring case; with several matches the first in visit order wins, and no
      // match gives null.
      return CurrentVisit.Profiles.FirstOrDefault(profile => profile.ProfileName.Equals(p_ProfileName, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Registers the page event.
    /// </summary>
    /// <param name="p_Data">The page event data.</param>
    /// <returns>
    /// the registered page event
    /// </returns>
    public IPageEvent RegisterPageEvent(PageEventData p_Data)
    {
      Precondition.NotNull(p_Data, () => () => p_Data);
      // The returned wrapper shares the row that the current page registered, so setting its
      // properties changes that recorded event.
      return new PageEventsRowWrapper(Tracker.CurrentPage.Register(p_Data));
    }
  }
}
