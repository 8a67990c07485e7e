using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Security.OAuth2;
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.Applications.HtmlControls.OAuth
{
  /// <summary>Represents a control that receives the callback of an OAuth 'implicit' authorization request.</summary>
  /// <remarks>
  ///   URI fragments, like the one created to receive an 'implicit' authorization, are never sent to a server. Therefore
  ///   they cannot be read in an ASP.NET control. The purpose of this control is to post back to the server the URI fragment
  ///   and store the OAuth response parameters in a cookie.
  /// </remarks>
  public class ImplicitCallbackHandler : Control, INamingContainer
  {
    /// <summary>Initializes a new instance of the <see cref="ImplicitCallbackHandler"/> class.</summary>
    public ImplicitCallbackHandler() : this(new OAuthClient(), new WebUtilWrapper())
    {
    }

    /// <summary>Initializes a new instance of the <see cref="ImplicitCallbackHandler"/> class.</summary>
    /// <param name="p_OAuthClient">An OAuth client to use to parse the OAuth parameters.</param>
    /// <param name="p_WebUtil">A web utility.</param>
    public ImplicitCallbackHandler(IOAuthClient p_OAuthClient, IWebUtil p_WebUtil)
    {
      Precondition.NotNull(p_OAuthClient, () => p_OAuthClient);
      Precondition.NotNull(p_WebUtil, () => p_WebUtil);

      m_OAuthClient = p_OAuthClient;
      m_WebUtil = p_WebUtil;
    }

    /// <summary>Raised when the authorization process has successfully completed.</summary>
    public event AuthorizationEventHandlerDelegate AuthorizationSuccessful;

    /// <summary>Raised when the authorization process has failed or has been aborted.</summary>
    public event AuthorizationEventHandlerDelegate AuthorizationFailed;

    /// <summary>Raised when the registration of client side code should occur.</summary>
    public event GenerateNotifyAuthorizationCompletedScriptDelegate GenerateNotifyAuthorizationCompletedScript;

    /// <summary>Overrides <see cref="Control.OnLoad(System.EventArgs)" />.</summary>
    protected override void OnLoad([NotNull] EventArgs p_Args)
    {
      base.OnLoad(p_Args);

      // Child controls must exist before either branch runs, because both read m_UriFragment,
      // which is created only in CreateChildControls.
      EnsureChildControls();

      // The first request only emits the script that copies the fragment and submits the form. The
      // resulting postback is the request that reads the fragment.
      if (!Page.IsPostBack)
      {
        PostBackUriFragment();
      }
      else
      {
        HandleOAuthParameters();
      }
    }

    /// <summary>
    ///   Creates the child controls of this instance.
    /// </summary>
    protected override void CreateChildControls()
    {
      base.CreateChildControls();

      m_UriFragment = new HiddenField
      {
        ID = "UriFragmentHidden"
      };

      Controls.Add(m_UriFragment);
    }

    /// <summary>Handles the completion of an authorization.</summary>
    private void CompleteAuthorization(AuthorizationState p_AuthorizationState)
    {
      // The cookie is written whether or not the authorization failed, so the outcome, including
      // any error, is available to later requests.
      HttpCookie authorizationStateCookie = m_OAuthClient.CreateAuthorizationStateCookie("AldevelOAuthAuthorizationState", p_AuthorizationState);
      Page.Response.SetCookie(authorizationStateCookie);

      string clientScript = "";

      // Without a subscriber, or with an empty script from one, no completion script is
      // registered.
      if (GenerateNotifyAuthorizationCompletedScript != null)
      {
        GenerateNotifyAuthorizationCompletedScriptEventArgs args = new GenerateNotifyAuthorizationCompletedScriptEventArgs();
        GenerateNotifyAuthorizationCompletedScript(this, args);
        clientScript = args.ClientScript;
      }

      if (!string.IsNullOrEmpty(clientScript))
      {
        Page.ClientScript.RegisterStartupScript(GetType(), "NotifyAuthorizationComplete", clientScript, true);
      }

      // A successful state with no AuthorizationSuccessful subscriber raises no event.
      if (string.IsNullOrEmpty(p_AuthorizationState.Error))
      {
        if (AuthorizationSuccessful != null)
        {
          AuthorizationSuccessful(this, new AuthorizationEventArgs(p_AuthorizationState));
        }
      }
      else if (AuthorizationFailed != null)
      {
        AuthorizationFailed(this, new AuthorizationEventArgs(p_AuthorizationState));
      }
    }

    /// <summary>Restores the authorization state cookie.</summary>
    private AuthorizationState RestoreAuthorizationState()
    {
      // The cookie is expected to have been set before the provider redirected back here. Without
      // it, the response cannot be matched to a started authorization.
      HttpCookie authorizationStateCookie = Page.Request.Cookies["AldevelOAuthAuthorizationState"];
      if (authorizationStateCookie == null)
      {
        throw new OAuthApplicationException(MISSING_STATE_ERROR_DESCRIPTION);
      }

      return m_OAuthClient.ParseAuthorizationStateCookie(authorizationStateCookie);
    }

    /// <summary>Posts the back uri fragment.</summary>
    private void PostBackUriFragment()
    {
      string bootstrapScript = @"
                if (window.location.hash) {
                    document.getElementById({URI_FRAGMENT_FIELD_ID}).value = window.location.hash;
                }
                document.forms[0].submit();";

      // The ClientID is encoded as a quoted JavaScript string literal, so the placeholder must
      // stay unquoted in the script.
      bootstrapScript = bootstrapScript.Replace("{URI_FRAGMENT_FIELD_ID}", HttpUtility.JavaScriptStringEncode(m_UriFragment.ClientID, true));
      Page.ClientScript.RegisterStartupScript(GetType(), "PostAccessTokenScript", bootstrapScript, true);
    }

    /// <summary>Handles the OAuth parameters.</summary>
    private void HandleOAuthParameters()
    {
      // The state starts blank so that a failure before the cookie is restored still has an object
      // to carry the error.
      AuthorizationState authorizationState = new AuthorizationState();
      // The client sends location.hash including its leading '#', which must be removed before the
      // parameters are parsed.
      string uriFragment = m_UriFragment.Value.TrimStart('#');

      try
      {
        // Checks run before the cookie is restored, so a missing fragment reports the
        // missing-state error without touching the cookie.
        ValidateOAuthParametersArePresent(uriFragment);
        IDictionary<string, string> urlParameters = m_WebUtil.ParseUrlParameters(uriFragment);
        authorizationState = RestoreAuthorizationState();
        authorizationState = m_OAuthClient.VerifyRetrieveAccessTokenResponseParameters(authorizationState, urlParameters);
      }
      catch (OAuthException e)
      {
        authorizationState.Error = e.Error;
        authorizationState.ErrorDescription = e.ErrorDescription;
        authorizationState.ErrorUri = e.ErrorUri;
        authorizationState.IsAborted = true;
      }

      CompleteAuthorization(authorizationState);
    }

    /// <summary>Validates the OAuth parameters are present.</summary>
    private void ValidateOAuthParametersArePresent(string p_UriFragment)
    {
      if (string.IsNullOrEmpty(p_UriFragment))
      {
        throw new OAuthApplicationException(MISSING_STATE_ERROR_DESCRIPTION);
      }
    }

    private readonly IOAuthClient m_OAuthClient;
    private readonly IWebUtil m_WebUtil;
    private HiddenField m_UriFragment;
    private const string MISSING_STATE_ERROR_DESCRIPTION = "The authorization state is missing. Unable to complete the authorization process.";
  }
}
