/*
 * Obsolete constants holding CSS class names for the error report and its errors and warnings
 * headers, and for sort field errors and warnings, each paired with a tooltip class. Being const,
 * the values are compiled into callers.
 */
using System;

namespace Aldevel.UI
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public static class Styles
  {
    public const string ERROR_REPORT = "errorreport";
    public const string ERRORS_HEADER = "errors";
    public const string WARNINGS_HEADER = "warnings";
    public const string ERROR_ON_SORT_FIELD = "aldevel-sort-field-error";
    public const string ERROR_ON_SORT_FIELD_TOOLTIP = "aldevel-sort-field-error-tooltip";
    public const string WARNING_ON_SORT_FIELD = "aldevel-sort-field-warning";
    public const string WARNING_ON_SORT_FIELD_TOOLTIP = "aldevel-sort-field-warning-tooltip";
  }
}
