// Stand-in for the host's Sitecore.Analytics.Tracking.IPageContext: a page of the interaction and the page events registered on it.
using System.Collections.Generic;
using Sitecore.Analytics.Model;

namespace Sitecore.Analytics.Tracking
{
  public interface IPageContext
  {
    ItemData Item { get; }

    string Url { get; }

    IEnumerable<PageEventData> PageEvents { get; }

    /// <summary>Records the page event under its definition; null when no page event definition has its name.</summary>
    PageEventData Register(Sitecore.Analytics.Data.PageEventData pageEvent);
  }
}
