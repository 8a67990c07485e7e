// Stand-in for the host's Sitecore.Analytics.Data.PageEventData: a page event to register, named after its definition.
using System;

namespace Sitecore.Analytics.Data
{
  public class PageEventData
  {
    public PageEventData(string name)
    {
      Name = name;
    }

    public string Name { get; set; }

    public Guid ItemId { get; set; }

    public string Data { get; set; }

    public string DataKey { get; set; }

    public string Text { get; set; }
  }
}
