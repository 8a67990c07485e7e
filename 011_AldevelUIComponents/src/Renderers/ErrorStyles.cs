/*
 * Style name constants for an error report and its errors and warnings headers.
 */
namespace Aldevel.UI.Components.Renderers
{
  public static class ErrorStyles
  {
    #region Constants

    public const string ERROR_REPORT = "errorreport";
    public const string ERRORS_HEADER = "errors";
    public const string WARNINGS_HEADER = "warnings";

    #endregion Constants
  }
}
