/*
 * A rendering instance: its item, unique ID, parameters, and a writable datasource given both as a
 * string and as an item.
 */
using Aldevel.Framework.Items;

namespace Aldevel.Framework.Renderings
{
  public interface IRendering
  {
    string RenderingUniqueId { get; }
    IItem Item { get; }
    string DataSource { get; set; }
    IItem DataSourceItem { get; set; }
    IRenderingParameters Parameters { get; }
  }
}
