/*
 * Pairs a field ID with a value that callers may overwrite.
 */
using Sitecore.Data;

namespace Aldevel.Framework.Items
{
  public interface IFieldDescriptor
  {
    ID FieldID { get; }

    string Value { get; set; }
  }
}
