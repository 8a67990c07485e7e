// Stand-in for the host's Sitecore.Analytics.Tracking.CurrentInteraction: the visit in progress, its pages, profiles and geo data.
using System;
using System.Collections.Generic;
using Sitecore.Analytics.Model;
using Sitecore.XConnect;

namespace Sitecore.Analytics.Tracking
{
  public class CurrentInteraction : VisitData
  {
    private readonly List<IPageContext> m_Pages = new List<IPageContext>();

    public InteractionProfiles Profiles { get; } = new InteractionProfiles();

    public GeoData GeoData { get; } = new GeoData();

    public bool HasGeoIpData => GeoData.Latitude != null || GeoData.Longitude != null || GeoData.Country != null;

    /// <summary>The page of the current request, cancelled or not.</summary>
    public ICurrentPageContext CurrentPage { get; private set; }

    /// <summary>The page views, oldest first; a cancelled page is not one.</summary>
    public IPageContext[] Pages => m_Pages.ToArray();

    public IEnumerable<IPageContext> GetPages() => Pages;

    /// <summary>The xConnect events the interaction was stored with when it ended.</summary>
    public List<Event> Events { get; } = new List<Event>();

    /// <summary>Opens the page of a new request; the host's request start calls it.</summary>
    public ICurrentPageContext CreatePage(string url, Guid itemId)
    {
      var page = new CurrentPageContext(this, url, itemId);
      m_Pages.Add(page);
      VisitPageCount = m_Pages.Count;
      return CurrentPage = page;
    }

    internal void RemovePage(IPageContext page)
    {
      m_Pages.Remove(page);
      VisitPageCount = m_Pages.Count;
    }
  }
}
