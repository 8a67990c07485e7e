// Stand-in for the host's older analytics data set (Sitecore.Analytics.Data.DataAccess.DataSets.VisitorDataSet): the visits, pages and page events of a visitor.
using System;
using System.Collections.Generic;
using System.Linq;
using Sitecore.Analytics.Data.Items;
using Sitecore.Analytics.Exceptions;

namespace Sitecore.Analytics.Data.DataAccess.DataSets
{
  /// <summary>
  /// The tables here are plain lists of row objects that this class creates itself, where the
  /// host's VisitorDataSet is a typed ADO.NET DataSet with data tables and data rows.
  /// </summary>
  public class VisitorDataSet
  {
    public List<VisitsRow> Visits { get; } = new List<VisitsRow>();

    public List<PagesRow> Pages { get; } = new List<PagesRow>();

    public List<PageEventsRow> PageEvents { get; } = new List<PageEventsRow>();

    public VisitsRow NewVisit()
    {
      var visit = new VisitsRow();
      Visits.Add(visit);
      return visit;
    }

    public PagesRow NewPage(VisitsRow visit, string url, Guid itemId)
    {
      var page = new PagesRow(this, visit.VisitId) { Url = url, ItemId = itemId };
      Pages.Add(page);
      return page;
    }

    public class VisitsRow
    {
      public Guid VisitId { get; } = Guid.NewGuid();

      public double? Latitude { get; set; }

      public double? Longitude { get; set; }

      public string Country { get; set; }

      public List<ProfilesRow> Profiles { get; } = new List<ProfilesRow>();
    }

    public class ProfilesRow
    {
      public string ProfileName { get; set; }

      public Guid PatternId { get; set; }

      public string PatternLabel { get; set; }
    }

    public class PagesRow
    {
      private readonly VisitorDataSet m_DataSet;

      internal PagesRow(VisitorDataSet dataSet, Guid visitId)
      {
        m_DataSet = dataSet;
        VisitId = visitId;
      }

      public Guid PageId { get; } = Guid.NewGuid();

      public Guid VisitId { get; }

      public string Url { get; set; }

      public Guid ItemId { get; set; }

      /// <summary>Adds a page event row under the definition of that name; throws when there is none.</summary>
      public PageEventsRow Register(PageEventData pageEvent)
      {
        var definition = Tracker.DefinitionItems.AllPageEvents.FirstOrDefault(item => string.Equals(item.NameField, pageEvent.Name, StringComparison.OrdinalIgnoreCase))
          ?? throw new PageEventDefinitionNotFoundException(pageEvent.Name);
        var row = new PageEventsRow
        {
          VisitId = VisitId,
          PageId = PageId,
          PageEventDefinition = definition,
          Name = pageEvent.Name,
          ItemId = pageEvent.ItemId,
          Data = pageEvent.Data,
          DataKey = pageEvent.DataKey,
          Text = pageEvent.Text
        };
        m_DataSet.PageEvents.Add(row);
        Tracker.LogPageEvent(row.Name, row.Data, row.ItemId);
        return row;
      }
    }

    public class PageEventsRow
    {
      public Guid VisitId { get; set; }

      public Guid PageId { get; set; }

      public PageEventItem PageEventDefinition { get; set; }

      public string Name { get; set; }

      public Guid ItemId { get; set; }

      public string Data { get; set; }

      public string DataKey { get; set; }

      public string Text { get; set; }

      public DateTime DateTime { get; set; } = DateTime.UtcNow;
    }
  }
}
