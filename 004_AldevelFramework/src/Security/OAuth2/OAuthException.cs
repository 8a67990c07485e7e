/*
 * Base class for OAuth errors. It keeps the server's error code, description and URI, and builds
 * the exception message from them.
 */
using Aldevel.Framework.Exceptions;
using System;

namespace Aldevel.Framework.Security.OAuth2
{
  public abstract class OAuthException : AldevelSearchProviderException
  {
    public string Error { get; private set; }
    public string ErrorDescription { get; private set; }
    public string ErrorUri { get; private set; }

    protected OAuthException(string p_Error, string p_ErrorDescription, string p_ErrorUri) : base(FormatErrorMessage(p_Error, p_ErrorDescription, p_ErrorUri))
    {
      Error = p_Error;
      ErrorDescription = p_ErrorDescription;
      ErrorUri = p_ErrorUri;
    }

    protected OAuthException(string p_Error, string p_ErrorDescription, string p_ErrorUri, Exception p_InnerException):
      base(FormatErrorMessage(p_Error, p_ErrorDescription, p_ErrorUri), p_InnerException)
    {
      Error = p_Error;
      ErrorDescription = p_ErrorDescription;
      ErrorUri = p_ErrorUri;
    }

    /// <summary>
    /// The description is used as the message when it is present. Otherwise a generic message names
    /// the error code; for example, error "access_denied" with no description gives "An error
    /// occurred with the OAuth server (error = access_denied).". A non-empty URI is then appended
    /// after " See this page for details: ".
    /// </summary>
    private static string FormatErrorMessage(string p_Error, string p_ErrorDescription, string p_ErrorUri)
    {
      var errorMessage = p_ErrorDescription;

      if (String.IsNullOrEmpty(errorMessage))
      {
        errorMessage = "An error occurred with the OAuth server (error = " + p_Error + ").";
      }

      if (!String.IsNullOrEmpty(p_ErrorUri))
      {
        errorMessage = errorMessage + " See this page for details: " + p_ErrorUri;
      }

      return errorMessage;
    }
  }
}
