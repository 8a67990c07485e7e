/*
 * Filters a layout definition down to the renderings it deems valid.
 */
using System.Collections.Generic;
using Aldevel.Framework.Items;

namespace Aldevel.Framework.UI
{
  public interface ILayoutDefinitionHelper
  {
    IEnumerable<IRenderingDefinition> GetAllValidRenderings(ILayoutDefinition p_LayoutDefinition);
  }
}
