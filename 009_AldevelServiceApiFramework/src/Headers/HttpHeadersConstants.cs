/*
 * Custom HTTP header names for the username, password, correlation id and origin values.
 */
namespace Aldevel.Service.Api.Framework.Headers
{
  public static class HttpHeadersConstants
  {
    public const string USERNAME_KEY = "x-scUsername";
    public const string PASSWORD_KEY = "x-scPassword";
    public const string CORRELATION_ID = "x-AldevelCorrelation-Id";
    public const string ALDEVEL_ORIGIN_KEY = "x-AldevelOrigin";
  }
}
