/*
 * Lists the error codes an OAuth 2.0 authorization endpoint can return, each tied to its wire
 * string through a StringMapping attribute.
 */
using Aldevel.Framework.Collections;

namespace Aldevel.Framework.Security.OAuth2
{
  /// <summary>
  /// Represents an access token response error.
  /// </summary>
  /// <remarks>
  /// https://tools.ietf.org/html/rfc6749#section-4.1.2.1
  /// </remarks>
  public enum AccessTokenResponseError
  {
    /// <summary>
    /// Zero-valued default; it is the only member with no string mapping.
    /// </summary>
    Unknown,

    [StringMapping("access_denied")]
    AccessDenied,

    [StringMapping("invalid_request")]
    InvalidRequest,

    [StringMapping("invalid_scope")]
    InvalidScope,

    [StringMapping("server_error")]
    ServerError,

    [StringMapping("temporarily_unavailable")]
    TemporarilyUnavailable,

    [StringMapping("unauthorized_client")]
    UnauthorizedClient,

    [StringMapping("unsupported_response_type")]
    UnsupportedResponseType
  }
}
