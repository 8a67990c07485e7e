/*
 * Pairs a diagnostic message with the CSS class used to show it; the three constants supply class
 * names for error, success and warning.
 */
namespace Aldevel.SearchProvider.Applications.Admin
{
  using System;

  public class DiagnosticState
  {
    public const String ERROR_STYLE_CLASS = "error";
    public const String SUCCESS_STYLE_CLASS = "info";
    public const String WARNING_STYLE_CLASS = "warn";

    public String Message { get; private set; }
    public String CssClass { get; private set; }

    public DiagnosticState(String p_Message, String p_CssClass)
    {
      this.Message = p_Message;
      this.CssClass = p_CssClass;
    }
  }
}
