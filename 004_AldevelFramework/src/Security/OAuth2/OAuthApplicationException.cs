/*
 * Reports a failure on the application side in the same OAuthException shape, always with the code
 * "application_error", the message as description and an empty error URI.
 */
using System;
namespace Aldevel.Framework.Security.OAuth2
{
    public class OAuthApplicationException : OAuthException
    {
        private const string APPLICATION_ERROR_CODE = "application_error";
        public OAuthApplicationException(string p_Message) 
            :base(APPLICATION_ERROR_CODE, p_Message, "")
        { }
        public OAuthApplicationException(string p_Message, Exception p_InnerException)
            : base(APPLICATION_ERROR_CODE, p_Message, "", p_InnerException)
        { }
    }
}
