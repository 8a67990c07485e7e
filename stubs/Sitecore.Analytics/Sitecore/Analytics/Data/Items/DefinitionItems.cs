// Stand-in for the host's analytics definition items: the page event definitions are the items below the Page Events folder of the master database.
using System.Collections.Generic;
using System.Linq;
using Sitecore.Data;
using Sitecore.Data.Items;

namespace Sitecore.Analytics.Data.Items
{
  public class DefinitionItems
  {
    public const string PageEventsPath = "/sitecore/system/Settings/Analytics/Page Events";

    /// <summary>Every item under the folder that has no children of its own (subfolders group them); its Name field, else its name, is the event name.</summary>
    public IEnumerable<PageEventItem> AllPageEvents
    {
      get
      {
        var root = Database.GetDatabase("master").GetItem(PageEventsPath);
        return root == null ? Enumerable.Empty<PageEventItem>() : Leaves(root).Select(item => new PageEventItem(item.ID, string.IsNullOrEmpty(item["Name"]) ? item.Name : item["Name"])).ToList();
      }
    }

    private static IEnumerable<Item> Leaves(Item parent)
    {
      return parent.GetChildren().SelectMany(child => child.HasChildren ? Leaves(child) : new[] { child });
    }
  }
}
