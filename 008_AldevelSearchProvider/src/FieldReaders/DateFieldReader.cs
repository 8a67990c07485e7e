/*
 * Extends the date-time reader so that values with no time of day are shifted to midday of the
 * same date. Null results and values with any time part pass through unchanged.
 */
using System;
using System.Reflection;
using Sitecore.ContentSearch;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;

namespace Aldevel.SearchProvider.FieldReaders
{
  public class DateFieldReader : DateTimeFieldReader
  {
    public override object GetFieldValue(IIndexableDataField p_IndexableField)
    {
      s_Logger.TraceEntering("GetFieldValue");
      Precondition.NotNull(p_IndexableField, () => () => p_IndexableField);

      var returnValue = base.GetFieldValue(p_IndexableField);

      if (returnValue != null)
      {
        // The cast requires the base reader to return a DateTime whenever it returns non-null.
        // Example: a value at exactly midnight becomes 12:00 of that day, while one at 00:00:01
        // stays as read.
        var dt = (DateTime)returnValue;
        if (TimeSpan.Equals(dt.TimeOfDay, TimeSpan.Zero))
        {
          // Dates without a time part are moved to midday
          returnValue = dt.AddHours(12);
        }
      }

      s_Logger.TraceExiting("GetFieldValue");
      return returnValue;
    }

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
  }
}
