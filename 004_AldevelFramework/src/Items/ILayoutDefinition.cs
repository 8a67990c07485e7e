/*
 * A layout definition with its devices, lookup of a device by ID and serialization back to XML; it
 * extends the parser, so it can also parse XML.
 */
using System.Collections.Generic;

namespace Aldevel.Framework.Items
{
  public interface ILayoutDefinition : ILayoutDefinitionParser
  {
    IEnumerable<IDeviceDefinition> Devices { get; }
    IDeviceDefinition GetDevice( string p_Id );
    string ToXml();
  }
}
