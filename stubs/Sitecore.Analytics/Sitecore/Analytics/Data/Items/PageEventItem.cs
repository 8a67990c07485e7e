// Stand-in for the host's Sitecore.Analytics.Data.Items.PageEventItem: a page event definition item.
using Sitecore.Data;

namespace Sitecore.Analytics.Data.Items
{
  public class PageEventItem
  {
    public PageEventItem(ID id, string name)
    {
      ID = id;
      NameField = name;
    }

    public ID ID { get; }

    /// <summary>The name page events are registered under.</summary>
    public string NameField { get; }
  }
}
