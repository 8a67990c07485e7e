/*
 * Turns layout XML into a layout definition object.
 */
using System;

namespace Aldevel.Framework.Items
{
  public interface ILayoutDefinitionParser
  {
    ILayoutDefinition Parse( String p_Xml );
  }
}
