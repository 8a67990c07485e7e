/*
 * Text error codes placed in Error.ErrorCode; each constant's value equals its name, and
 * SERVER_ERROR and INVALID_PAYLOAD match literals used by the exception classes and factories.
 */
namespace Aldevel.Service.Api.Framework.Errors
{
  public static class CommonErrorCodes
  {
    public const string INVALID_CREDENTIALS = "INVALID_CREDENTIALS";
    public const string INVALID_INDEX_NAME = "INVALID_INDEX_NAME";
    public const string INSUFFICIENT_PERMISSIONS = "INSUFFICIENT_PERMISSIONS";
    public const string INVALID_PAYLOAD = "INVALID_PAYLOAD";
    public const string SERVER_ERROR = "SERVER_ERROR";
    public const string INVALID_TYPE = "INVALID_TYPE";
  }
}
