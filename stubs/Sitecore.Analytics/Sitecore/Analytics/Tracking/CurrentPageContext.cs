// Stand-in for a page of the host's current interaction: records the page events registered on it.
using System;
using System.Collections.Generic;
using System.Linq;
using Sitecore.Analytics.Data.Items;
using Sitecore.Analytics.Model;

namespace Sitecore.Analytics.Tracking
{
  /// <summary>
  /// Register finds the event's definition by case-insensitive name, stamps milliseconds since the
  /// interaction began, keeps and logs it; Cancel drops the page from its interaction.
  /// </summary>
  public class CurrentPageContext : ICurrentPageContext
  {
    private readonly CurrentInteraction m_Interaction;
    private readonly List<PageEventData> m_PageEvents = new List<PageEventData>();

    public CurrentPageContext(CurrentInteraction interaction, string url, Guid itemId)
    {
      m_Interaction = interaction;
      Url = url;
      Item = new ItemData { Id = itemId };
    }

    public ItemData Item { get; }

    public string Url { get; }

    public bool IsCancelled { get; private set; }

    public IEnumerable<PageEventData> PageEvents => m_PageEvents;

    public PageEventData Register(Sitecore.Analytics.Data.PageEventData pageEvent)
    {
      var definition = Tracker.DefinitionItems.AllPageEvents.FirstOrDefault(item => string.Equals(item.NameField, pageEvent.Name, StringComparison.OrdinalIgnoreCase));
      if (definition == null)
      {
        return null;
      }
      var result = new PageEventData(pageEvent.Name, definition.ID.Guid)
      {
        ItemId = pageEvent.ItemId,
        Data = pageEvent.Data,
        DataKey = pageEvent.DataKey,
        Text = pageEvent.Text,
        Timestamp = (long)(DateTime.UtcNow - m_Interaction.StartDateTime).TotalMilliseconds
      };
      m_PageEvents.Add(result);
      Tracker.LogPageEvent(result.Name, result.Data, result.ItemId);
      return result;
    }

    public void Cancel()
    {
      IsCancelled = true;
      m_Interaction.RemovePage(this);
    }
  }
}
