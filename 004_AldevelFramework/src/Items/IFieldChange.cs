/*
 * Describes one field change: field ID, language, version, new and original values, and a flag for
 * removing the field.
 */
using Sitecore.Data;
using Sitecore.Globalization;

namespace Aldevel.Framework.Items
{
  public interface IFieldChange
  {
    ID FieldId { get; }
    Language Language { get; }
    bool RemoveField { get; }
    string Value { get; }
    string OriginalValue { get; }
    Sitecore.Data.Version Version { get; }
  }
}
