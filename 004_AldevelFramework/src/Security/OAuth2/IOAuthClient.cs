/*
 * The methods fit an OAuth 2.0 implicit-grant round trip: build a state, store it in a cookie,
 * send the user to the authorization URI, then read the cookie back.
 */
using System.Collections.Generic;
using System.Web;

namespace Aldevel.Framework.Security.OAuth2
{
  // https://tools.ietf.org/html/rfc6749#section-4.2.1
  public interface IOAuthClient
  {
    HttpCookie CreateAuthorizationStateCookie(string p_CookieName, AuthorizationState p_AuthorizationState);

    AuthorizationState CreateNewState(string p_ClientId, string p_RedirectUri);

    string GetImplicitAuthorizationRequestUri(string p_AuthorizationEndpointUri, string p_ClientId, string p_AuthorizationState, string p_RedirectUri, string p_Scope);

    AuthorizationState ParseAuthorizationStateCookie(HttpCookie p_AuthorizationStateCookie);

    /// <summary>
    /// Takes the state parsed from the cookie plus the parameters from the redirect, and returns an
    /// AuthorizationState.
    /// </summary>
    AuthorizationState VerifyRetrieveAccessTokenResponseParameters(AuthorizationState p_AuthorizationState, IDictionary<string, string> p_Parameters);
  }
}
