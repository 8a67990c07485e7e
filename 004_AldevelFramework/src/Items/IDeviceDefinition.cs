/*
 * Describes one device's renderings in a layout, with lookup by position index and by rendering
 * unique ID.
 */
using System.Collections.Generic;

namespace Aldevel.Framework.Items
{
  public interface IDeviceDefinition
  {
    IEnumerable<IRenderingDefinition> Renderings { get; }
    int GetIndex( string p_Id );

    IRenderingDefinition GetRenderingByUniqueId( string p_UniqueId );
  }
}
