/*
 * Exception for an OAuth2 access-token error that also keeps the raw error code as a typed
 * AccessTokenResponseError value.
 */
using Aldevel.Framework.Collections;
namespace Aldevel.Framework.Security.OAuth2
{
    public class AccessTokenException : OAuthException
    {
        public AccessTokenResponseError ParsedError { get; set; }

        public AccessTokenException(string p_Error, string p_ErrorDescription, string p_ErrorUri)
            : base(p_Error, p_ErrorDescription, p_ErrorUri)
        {
            AccessTokenResponseError errorType;
            // Codes that the mapping does not recognise fall back to Unknown rather than failing
            // the constructor.
            if(!EnumMappingHelper.TryParseFromMapping(p_Error, out errorType))
            {
                errorType = AccessTokenResponseError.Unknown;
            }

            ParsedError = errorType;
        }
    }
}
