// Stand-in for the host's Sitecore.Analytics.Model.ItemData: the item a tracked page shows.
using System;

namespace Sitecore.Analytics.Model
{
  public class ItemData
  {
    public Guid Id { get; set; }
  }
}
