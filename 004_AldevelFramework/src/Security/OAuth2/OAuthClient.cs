/*
 * Implements the client side of an OAuth 2 implicit grant and keeps the pending authorization
 * state in an encrypted cookie. A caller creates a state with a random value, stores it in a
 * cookie, and sends the user to the URI from GetImplicitAuthorizationRequestUri. When the user
 * returns, the caller parses the cookie back into a state and verifies the server's response
 * parameters against it. The result is a merged state that holds the access token. The web utility
 * builds and parses the query strings, and the configuration value encrypter encrypts and decrypts
 * the cookie value.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Security.Encryption;
using Aldevel.Framework.Utils;
using Sitecore.ContentSearch.Utilities;

namespace Aldevel.Framework.Security.OAuth2
{
  public class OAuthClient : IOAuthClient
  {
    /// <summary>
    /// A GUID formatted with "N" has 32 hex digits; the salt keeps the first 10 of them.
    /// </summary>
    private const int SALT_VALUE_LENGTH = 10;

    internal const string ACCESS_TOKEN_PARAMETER_NAME = "access_token";
    internal const string CLIENT_ID_PARAMETER_NAME = "client_id";
    internal const string ERROR_DESCRIPTION_PARAMETER_NAME = "error_description";
    internal const string ERROR_URI_PARAMETER_NAME = "error_uri";
    internal const string ERROR_PARAMETER_NAME = "error";
    internal const string IS_ABORTED_PARAMETER_NAME = "is_aborted";
    internal const string REDIRECT_URI_PARAMETER_NAME = "redirect_uri";
    internal const string RESPONSE_TYPE_PARAMETER_NAME = "response_type";
    internal const string SALT_COOKIE_PARAMETER_NAME = "salt";
    internal const string SCOPE_PARAMETER_NAME = "scope";
    internal const string STATE_PARAMETER_NAME = "state";

    internal const string ERROR_INVALID_AUTHORIZATION_STATE_MESSAGE = "The authorization state is invalid.";
    internal const string ERROR_INVALID_AUTHORIZATION_SERVER_RESPONSE_MESSAGE = "The authorization server did not return the access token nor error code.";

    public const string DEFAULT_AUTHORIZATION_STATE_COOKIE_NAME = "AldevelOAuthAuthorizationState";
    public const string DEFAULT_CLIENT_ID = "Sitecore";
    public const string DEFAULT_SCOPE = "full";

    private readonly IConfigurationValueEncrypter m_Encrypter;
    private readonly IWebUtil m_WebUtil;

    public OAuthClient() : this(new ConfigurationValueEncrypter(), new WebUtilWrapper())
    {
    }

    /// <summary>
    /// Both dependencies can be supplied here; the parameterless constructor uses the default
    /// encrypter and web utility.
    /// </summary>
    public OAuthClient(IConfigurationValueEncrypter p_Encrypter, IWebUtil p_WebUtil)
    {
      Precondition.NotNull(p_Encrypter, () => p_Encrypter);
      Precondition.NotNull(p_WebUtil, () => p_WebUtil);

      m_Encrypter = p_Encrypter;
      m_WebUtil = p_WebUtil;
    }

    public HttpCookie CreateAuthorizationStateCookie(string p_CookieName, AuthorizationState p_AuthorizationState)
    {
      Precondition.NotEmpty(p_CookieName, () => p_CookieName);
      Precondition.NotNull(p_AuthorizationState, () => p_AuthorizationState);

      var stateParameters = new List<KeyValuePair<string, string>>();

      // The random salt is placed first, so two cookies for the same state encrypt different
      // plaintexts. The salt is removed again when the cookie is parsed.
      var salt = Guid.NewGuid().ToString("N").Substring(0, SALT_VALUE_LENGTH);

      stateParameters.Add(new KeyValuePair<string, string>(SALT_COOKIE_PARAMETER_NAME, salt));

      // Each key/value pair of the state is appended after the salt, and the whole list is then
      // encoded as one query string.
      p_AuthorizationState.ForEach(stateParameters.Add);

      var statePartsAsQueryString = m_WebUtil.BuildQueryString(stateParameters, true);

      var encryptedStateValue = m_Encrypter.Encrypt(statePartsAsQueryString);

      return new HttpCookie(p_CookieName, encryptedStateValue);
    }

    /// <summary>
    /// State is a fresh 32-hex-digit GUID. It is the value later compared with the state the server
    /// sends back.
    /// </summary>
    public AuthorizationState CreateNewState(string p_ClientId, string p_RedirectUri)
    {
      Precondition.NotEmpty(p_ClientId, () => p_ClientId);
      Precondition.NotEmpty(p_RedirectUri, () => p_RedirectUri);

      return new AuthorizationState
      {
        ClientId = p_ClientId,
        RedirectUri = p_RedirectUri,
        State = Guid.NewGuid().ToString("N")
      };
    }

    /// <summary>
    /// Builds the authorization endpoint URI followed by "?" and a query string. response_type is
    /// fixed to "token", which requests the implicit flow, and all five inputs must be non-empty.
    /// </summary>
    public string GetImplicitAuthorizationRequestUri(
      string p_AuthorizationEndpointUri,
      string p_ClientId,
      string p_AuthorizationState,
      string p_RedirectUri,
      string p_Scope)
    {
      Precondition.NotEmpty(p_AuthorizationEndpointUri, () => p_AuthorizationEndpointUri);
      Precondition.NotEmpty(p_ClientId, () => p_ClientId);
      Precondition.NotEmpty(p_AuthorizationState, () => p_AuthorizationState);
      Precondition.NotEmpty(p_RedirectUri, () => p_RedirectUri);
      Precondition.NotEmpty(p_Scope, () => p_Scope);

      IDictionary<string, string> implicitAuthorizationRequestParameters = new Dictionary<string, string>
      {
        {CLIENT_ID_PARAMETER_NAME, p_ClientId},
        {REDIRECT_URI_PARAMETER_NAME, p_RedirectUri},
        {RESPONSE_TYPE_PARAMETER_NAME, "token"},
        {SCOPE_PARAMETER_NAME, p_Scope},
        {STATE_PARAMETER_NAME, p_AuthorizationState}
      };

      var queryString = m_WebUtil.BuildQueryString(implicitAuthorizationRequestParameters, true);
      return String.Format("{0}?{1}", p_AuthorizationEndpointUri, queryString);
    }

    public AuthorizationState ParseAuthorizationStateCookie(HttpCookie p_AuthorizationStateCookie)
    {
      Precondition.NotNull(p_AuthorizationStateCookie, () => p_AuthorizationStateCookie);

      var encryptedStateValue = p_AuthorizationStateCookie.Value;
      var statePartsAsQueryString = m_Encrypter.Decrypt(encryptedStateValue);
      var authorizationState = new AuthorizationState();

      var parsedParameters = m_WebUtil.ParseUrlParameters(statePartsAsQueryString);
      // The salt served only to vary the encrypted value, so it is dropped. Every other parameter
      // from the cookie is copied into the state through Set.
      parsedParameters.Remove(SALT_COOKIE_PARAMETER_NAME);

      foreach (var keyValuePair in parsedParameters)
      {
        authorizationState.Set(keyValuePair.Key, keyValuePair.Value);
      }

      return authorizationState;
    }

    /// <summary>
    /// Performs the checks in this order. The returned state must be non-empty and equal to the
    /// stored one, otherwise OAuthApplicationException is thrown. A non-empty error becomes
    /// AccessTokenException. A missing access token becomes OAuthApplicationException. Only when
    /// all checks pass are the values merged.
    /// </summary>
    public AuthorizationState VerifyRetrieveAccessTokenResponseParameters(AuthorizationState p_AuthorizationState, IDictionary<string, string> p_Parameters)
    {
      Precondition.NotNull(p_AuthorizationState, () => p_AuthorizationState);
      Precondition.NotNull(p_Parameters, () => p_Parameters);

      var parsedState = ParseAccessTokenResponseParameters(p_Parameters);

      // Because the state is checked first, an error response with a wrong or missing state is
      // reported as an invalid state, not as the server's error.
      if (String.IsNullOrEmpty(parsedState.State) || !parsedState.State.Equals(p_AuthorizationState.State))
      {
        throw new OAuthApplicationException(ERROR_INVALID_AUTHORIZATION_STATE_MESSAGE);
      }

      if (!String.IsNullOrEmpty(parsedState.Error))
      {
        throw new AccessTokenException(parsedState.Error, parsedState.ErrorDescription, parsedState.ErrorUri);
      }

      if (String.IsNullOrEmpty(parsedState.AccessToken))
      {
        throw new OAuthApplicationException(ERROR_INVALID_AUTHORIZATION_SERVER_RESPONSE_MESSAGE);
      }

      return MergeAuthorizationStateValues(p_AuthorizationState, parsedState);
    }

    private AuthorizationState ParseAccessTokenResponseParameters(IDictionary<string, string> p_Parameters)
    {
      var paramsState = new AuthorizationState();
      p_Parameters.ForEach(pair => paramsState.Set(pair.Key, pair.Value));

      return paramsState;
    }

    /// <summary>
    /// Copies the original state, then applies each non-empty value from the changes. For example,
    /// an original {A=1, B=2} with changes {B=3, C=""} gives {A=1, B=3}, because empty values never
    /// overwrite or add keys.
    /// </summary>
    private AuthorizationState MergeAuthorizationStateValues(AuthorizationState p_OriginalState, AuthorizationState p_StateChanges)
    {
      var merged = new AuthorizationState();
      p_OriginalState.ForEach(pair => merged.Set(pair.Key, pair.Value));
      p_StateChanges.ForEach(pair =>
        {
          if (!String.IsNullOrEmpty(pair.Value))
          {
            merged.Set(pair.Key, pair.Value);
          }
        });

      return merged;
    }
  }
}
