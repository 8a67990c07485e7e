/*
 * Error code strings for invalid-token and access-denied responses.
 */
namespace Aldevel.Framework.Utils.Rest
{
  public static class HttpErrorCodeConstants
  {
    public const string INVALID_TOKEN_ERROR_CODE = @"INVALID_TOKEN";
    public const string ACCESS_DENIED_ERROR_CODE = @"ACCESS_DENIED";
  }
}
