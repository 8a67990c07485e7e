// Stand-in for the host's Sitecore.Analytics.Model.PageEventData: a page event as recorded on a page of the interaction.
using System;

namespace Sitecore.Analytics.Model
{
  public class PageEventData
  {
    public PageEventData(string name, Guid pageEventDefinitionId)
    {
      Name = name;
      PageEventDefinitionId = pageEventDefinitionId;
      DateTime = DateTime.UtcNow;
    }

    public string Name { get; set; }

    public Guid PageEventDefinitionId { get; set; }

    public Guid ItemId { get; set; }

    public string Data { get; set; }

    public string DataKey { get; set; }

    public string Text { get; set; }

    public DateTime DateTime { get; set; }

    /// <summary>Milliseconds from the start of the interaction.</summary>
    public long Timestamp { get; set; }
  }
}
