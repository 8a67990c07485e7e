/*
 * Pipeline processor that prepares an outgoing page request for NTLM single sign-on. It needs a
 * username, a password and at least one login URL. With all three, it builds a credential cache
 * that maps each login URL to those credentials, attaches it to the request, and makes sure the
 * request has a cookie container. If any parameter is missing, the request is left unchanged and
 * the omission is logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;

namespace Aldevel.SearchProvider.Processors.FetchPageContent.PreAuthenticators
{
  public class AddSingleSignOnHeaders : IFetchPageContentPreAuthenticatorProcessor
  {
    public const string NTLM_AUTHENTICATION_TYPE = "NTLM";

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// Static, so it is shared by every instance of this class. Only the first missing-parameter
    /// message is logged as a warning; later ones go to debug level.
    /// </summary>
    private static bool s_HasLoggedErrorOnce = false;

    public string Username { get; set; }

    public string Password { get; set; }

    public List<string> LoginUrls { get; set; }

    public AddSingleSignOnHeaders()
    {
      LoginUrls = new List<string>();
    }

    public void Process(FetchPageContentPreAuthenticatorArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => p_Args);

      if (ValidateParameters())
      {
        var networkCredentials = new NetworkCredential(Username, Password);
        // A new cache is built on each call, so changes to LoginUrls take effect on the next
        // request.
        var credentialCache = new CredentialCache();

        foreach (string loginUrl in LoginUrls)
        {
          try
          {
            credentialCache.Add(new Uri(loginUrl), NTLM_AUTHENTICATION_TYPE, networkCredentials);
          }
          catch (Exception e)
          {
            // A URL that the Uri constructor rejects is skipped, and the remaining URLs are still
            // registered.
            s_Logger.Error(string.Format("Could not add the credentials for the URL \"{0}\". It will be ignored.", loginUrl), e);
          }
        }
        p_Args.Request.Credentials = credentialCache;

        if (p_Args.Request.CookieContainer == null)
        {
          // An existing container is kept. A new one is created only when none is set, so cookies
          // from the responses can be stored.
          p_Args.Request.CookieContainer = new CookieContainer();
        }
      }
    }

    private bool ValidateParameters()
    {
      var errors = new List<string>();
      if (string.IsNullOrEmpty(Username))
      {
        errors.Add("Username");
      }
      if(string.IsNullOrEmpty(Password))
      {
        errors.Add("Password");
      }
      if(LoginUrls == null || LoginUrls.Any() == false)
      {
        errors.Add("LoginUrls");
      }
      if (errors.Any())
      {
        // For example, with no username and an empty LoginUrls list, the message ends with
        // "Username, LoginUrls".
        LogWarningOnFirstOccurrence(string.Format("The \"{0}\" processor will not be executed because it is missing the following parameters: {1}.", typeof(AddSingleSignOnHeaders).FullName, string.Join(", ", errors)));
      }
      return errors.Any() == false;
    }

    private static void LogWarningOnFirstOccurrence(string p_Message)
    {
      if (!s_HasLoggedErrorOnce)
      {
        s_HasLoggedErrorOnce = true;
        s_Logger.Warn(p_Message);
      }
      else
      {
        s_Logger.Debug(p_Message);
      }
    }
  }
}
