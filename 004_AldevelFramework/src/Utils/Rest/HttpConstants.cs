/*
 * Shared HTTP string constants: media types for JSON and binary bodies, the four verb names, and
 * the X-Forwarded headers.
 */
namespace Aldevel.Framework.Utils.Rest
{
  public static class HttpConstants
  {
    public const string JSON_MEDIA_TYPE = @"application/json";
    public const string OCTET_STREAM_MEDIA_TYPE = @"application/octet-stream";

    public const string HTTP_GET = @"GET";
    public const string HTTP_POST = @"POST";
    public const string HTTP_PUT = @"PUT";
    public const string HTTP_DELETE = @"DELETE";
    /// <summary>
    /// These headers carry the client address, scheme and port as seen by a proxy in front of the
    /// server.
    /// </summary>
    public const string FORWARDED_FOR_HTTP_HEADER = @"X-Forwarded-For";
    public const string FORWARDED_PROTO_HTTP_HEADER = @"X-Forwarded-Proto";
    public const string FORWARDED_PORT_HTTP_HEADER = @"X-Forwarded-Port";
  }
}
