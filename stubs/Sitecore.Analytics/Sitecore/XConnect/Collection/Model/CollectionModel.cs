// Stand-in for the host's Sitecore.XConnect.Collection.Model.CollectionModel: the base collection model that defines the Event type.
using Sitecore.XConnect.Schema;

namespace Sitecore.XConnect.Collection.Model
{
  public static class CollectionModel
  {
    public static XdbModel Model { get; } = new XdbModel("Sitecore.XConnect.Collection.Model", new XdbModelVersion(10, 0), new[] { typeof(Event) }, new XdbModel[0]);
  }
}
