/*
 * Exposes an item's layout and the renderings placed on it.
 */
using System.Collections.Generic;
using Aldevel.Framework.Renderings;

namespace Aldevel.Framework.Items
{
  public interface IItemVisualization
  {
    IItemLayout Layout { get; }
    IEnumerable<IRenderingReference> GetRenderings();
  }
}
