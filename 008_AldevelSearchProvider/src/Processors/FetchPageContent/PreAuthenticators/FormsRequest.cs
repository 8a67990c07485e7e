/*
 * Pipeline processor that logs in through a forms authenticator and attaches the resulting cookies
 * to each outgoing page request. The authenticator is built lazily on first use from the
 * configuration, username and password, then reused. It logs in again only after
 * CredentialsExpireIn has elapsed since the last login; otherwise it just reuses its cookies. If
 * any parameter is missing, the request is left untouched and the omission is logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.SearchProvider.FormsAuthentication;
using Sitecore.Pipelines;

namespace Aldevel.SearchProvider.Processors.FetchPageContent.PreAuthenticators
{
  public class FormsRequest : IFetchPageContentPreAuthenticatorProcessor
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// Static, so it is shared by all instances: the first missing-parameter message is a warning,
    /// and later ones are debug.
    /// </summary>
    private static bool s_HasLoggedErrorOnce = false;
    private readonly Lazy<IFormsAuthenticator> m_FormsAuthenticator;

    /// <summary>
    /// Starts at DateTime.MinValue so the first validated call always authenticates.
    /// </summary>
    private DateTime m_AuthenticationExpiry = DateTime.MinValue;

    public TimeSpan CredentialsExpireIn { get; set; }

    public FormsAuthConfiguration FormsAuthConfiguration { get; set; }

    public string Username { get; set; }

    public string Password { get; set; }

    public FormsRequest()
      : this(new FormsAuthenticatorFactory())
    {
    }

    public FormsRequest(IFormsAuthenticatorFactory p_FormsAuthenticatorFactory)
    {
      Precondition.NotNull(p_FormsAuthenticatorFactory, () => p_FormsAuthenticatorFactory);

      // Lazy defers the factory call until Process first reads Value, so the properties are read
      // at that moment; changing them afterwards does not rebuild the authenticator.
      m_FormsAuthenticator = new Lazy<IFormsAuthenticator>(() => RetrieveFormsAuthentication(p_FormsAuthenticatorFactory));

      CredentialsExpireIn = TimeSpan.FromMinutes(5);
    }

    public void Process(FetchPageContentPreAuthenticatorArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => p_Args);

      if (ValidateParameters())
      {
        if (ShouldAuthenticate())
        {
          m_FormsAuthenticator.Value.Authenticate();
          // For example, with the default five minutes, a login at 10:00 UTC is reused until after
          // 10:05, when the next call logs in again.
          m_AuthenticationExpiry = DateTime.UtcNow.Add(CredentialsExpireIn);
        }

        p_Args.Request.CookieContainer = m_FormsAuthenticator.Value.Cookies;
      }
    }

    private IFormsAuthenticator RetrieveFormsAuthentication(IFormsAuthenticatorFactory p_FormsAuthenticatorFactory)
    {
      return p_FormsAuthenticatorFactory.CreateFormsAuthenticator(FormsAuthConfiguration, Username, Password);
    }

    private bool ValidateParameters()
    {
      var errors = new List<string>();

      if (FormsAuthConfiguration == null)
      {
        errors.Add("FormsAuthConfiguration");
      }

      if (string.IsNullOrEmpty(Username))
      {
        errors.Add("Username");
      }

      if (string.IsNullOrEmpty(Password))
      {
        errors.Add("Password");
      }

      if (errors.Any())
      {
        LogWarningOnFirstOccurrence(string.Format("The \"{0}\" processor will not be executed because it is missing the following parameters: {1}.", typeof(FormsRequest).FullName, string.Join(", ", errors)));
      }
      return errors.Any() == false;
    }

    private bool ShouldAuthenticate()
    {
      return DateTime.UtcNow > m_AuthenticationExpiry;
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
