/*
 * Wraps the content-search date field reader so that empty stored values yield null instead of
 * being passed to the base reader for parsing.
 */
using System.Reflection;
using Sitecore.ContentSearch;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;

namespace Aldevel.SearchProvider.FieldReaders
{
  public class DateTimeFieldReader : Sitecore.ContentSearch.FieldReaders.DateFieldReader
  {
    public override object GetFieldValue(IIndexableDataField p_IndexableField)
    {
      s_Logger.TraceEntering("GetFieldValue");
      // The field's Value is cast to string, so a non-string value fails that cast rather than
      // counting as empty.
      Precondition.NotNull(p_IndexableField, () => () => p_IndexableField);

      // Empty date fields are returned as null
      var returnValue = string.IsNullOrEmpty((string)p_IndexableField.Value) ? null : base.GetFieldValue(p_IndexableField);

      s_Logger.TraceExiting("GetFieldValue");
      return returnValue;
    }

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
  }
}
