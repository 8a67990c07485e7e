using System;
using static Aldevel.Analytics.Events.SitecorePageEvents;

namespace Aldevel.Analytics.xDB.Reporting {
  /// <summary>
  ///   Represents a specialized <see cref="PopulateEventsWithAldevelData" /> task designed to operate on document view events.
  /// </summary>
  public class PopulateEventsWithDocumentViewsEventData : PopulateEventsWithAldevelData {
    /// <summary>
    /// The three event types share one description format, so a click from results, quick view or
    /// recommendations reads the same in reports.
    /// </summary>
    private static readonly Guid[] s_DocumentViewsEventGuids = {
      Guid.Parse(DocumentClick.Guid),
      Guid.Parse(QuickviewClick.Guid),
      Guid.Parse(RecommendationClick.Guid)
    };

    /// <summary>
    ///   Default constructor.
    /// </summary>
    public PopulateEventsWithDocumentViewsEventData()
      : base(s_DocumentViewsEventGuids,
        // ReSharper disable once FormatStringProblem
        s => $"Document clicked: \"{s}\"") {
    }
  }
}
