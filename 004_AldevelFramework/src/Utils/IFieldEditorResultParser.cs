/*
 * Parses a field editor result string into field descriptors.
 */
using System.Collections.Generic;
using Aldevel.Framework.Items;

namespace Aldevel.Framework.Utils
{
  public interface IFieldEditorResultParser
  {
    IEnumerable<IFieldDescriptor> Parse(string p_Result);
  }
}
