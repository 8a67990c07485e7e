/*
 * Base Sitecore Sheer control that runs an OAuth implicit-grant connection and shows the result in
 * panels that a subclass supplies. PrepareAuthorizationRequest stores a new authorization state in
 * the AldevelOAuthAuthorizationState cookie and returns the request URI. When the
 * oauth:authorizationCompleted message arrives later, HandleMessage reads that cookie back, keeps
 * the access token in ViewState and passes the resulting state to UpdatePanels. Login and logout
 * messages clear the token and reset the panels. Subclasses provide the panels, the redirect path
 * and the client script that sends the messages.
 */
using System;
using System.Web;
using System.Web.UI.HtmlControls;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Security.OAuth2;
using Aldevel.Framework.Utils;
using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.Sheer;

namespace Aldevel.SearchProvider.Applications.HtmlControls.OAuth
{
    /// <summary>
    /// A <see cref="Sitecore"/> control that handles OAuth validation.
    /// </summary>
    public abstract class AuthorizationControl
        : Control
    {
        /// <summary>
        /// Creates, serializes and parses authorization state, and builds the authorization request
        /// URI. Only the constructor sets it.
        /// </summary>
        protected IOAuthClient AuthorizationClient
        {
            get;
            private set;
        }

        /// <summary>
        /// Source of the cloud endpoint URIs used to build the login and logout addresses.
        /// </summary>
        protected IAldevelSettings AldevelSettings
        {
            get;
            private set;
        }

        /// <summary>
        /// Path, starting with '/', appended to the scheme, host and port of the current request to
        /// form the OAuth redirect URI.
        /// </summary>
        protected abstract string RedirectPath
        {
            get;
        }

        /// <summary>
        /// Pushes client-side changes (inner HTML, attributes, script evaluation) through the
        /// current Sheer response.
        /// </summary>
        protected ISheerResponse SheerResponse
        {
            get;
            private set;
        }

        /// <summary>
        /// Token taken from the last parsed authorization state. It is kept in ViewState so it
        /// persists between Sheer requests, and the setter writes only when the value changes.
        /// </summary>
        public string AccessToken
        {
            get
            {
                return GetViewStateString("AccessToken");
            }
            protected set
            {
                if (value != AccessToken)
                {
                    SetViewStateString("AccessToken", value);
                }
            }
        }

        /// <summary>
        /// Any panel may be null; UpdatePanels skips those.
        /// </summary>
        protected abstract Control AuthorizationPanel
        {
            get;
        }

        protected abstract Control LogoutPanel
        {
            get;
        }

        protected abstract Control SuccessPanel
        {
            get;
        }

        protected abstract Control ErrorPanel
        {
            get;
        }

        protected abstract Control ErrorMessageControl
        {
            get;
        }

        /// <summary>
        /// Message names exchanged between the client script and HandleMessage.
        /// </summary>
        protected const string AUTHORIZATION_COMPLETED_MESSAGE = "oauth:authorizationCompleted";

        protected const string OAUTH_LOGIN_MESSAGE = "oauth:login";

        protected const string OAUTH_LOGOUT_MESSAGE = "oauth:logout";

        /// <summary>
        /// Error code given to a flow that ended with neither a token nor an error.
        /// </summary>
        protected const string OAUTH_INTERRUPTED_ERROR = "OAUTH_INTERRUPTED";

        /// <summary>
        /// Wires the default implementations. The other constructor accepts injected ones and
        /// rejects nulls.
        /// </summary>
        protected AuthorizationControl()
            : this(new OAuthClient(), new AldevelSettings(new SettingsWrapper()), new SheerResponseWrapper())
        {
        }

        protected AuthorizationControl(IOAuthClient p_OAuthClient, IAldevelSettings p_AldevelSettings, ISheerResponse p_SheerResponse)
        {
            Precondition.NotNull(p_OAuthClient, () => p_OAuthClient);
            Precondition.NotNull(p_AldevelSettings, () => p_AldevelSettings);
            Precondition.NotNull(p_SheerResponse, () => p_SheerResponse);

            AuthorizationClient = p_OAuthClient;
            AldevelSettings = p_AldevelSettings;
            SheerResponse = p_SheerResponse;
        }

        public override void HandleMessage(Message p_Message)
        {
            base.HandleMessage(p_Message);

            // Completion: rebuild the state from the cookie written by
            // PrepareAuthorizationRequest.
            if (p_Message.Name == AUTHORIZATION_COMPLETED_MESSAGE)
            {
                HttpCookie cookie = Page.Request.Cookies["AldevelOAuthAuthorizationState"];
                AuthorizationState state;
                // With no cookie, a synthetic error state is shown and AccessToken keeps its
                // previous value.
                if (cookie == null)
                {
                    state = new AuthorizationState
                    {
                        Error = "Missing authorization state",
                        ErrorDescription = "The authorization state cookie cannot be found."
                    };
                }
                else
                {
                    state = AuthorizationClient.ParseAuthorizationStateCookie(cookie);

                    // Handle aborted authentication.
                    if (string.IsNullOrEmpty(state.AccessToken) && string.IsNullOrEmpty(state.Error))
                    {
                        state.Error = OAUTH_INTERRUPTED_ERROR;
                        state.ErrorDescription = "The authorization process was interrupted.";
                        state.IsAborted = true;
                    }

                    // The token is stored even when empty, so a failed or aborted attempt clears
                    // any earlier token.
                    AccessToken = state.AccessToken;
                }

                // Example: "Access denied" becomes "Access denied. Please retry.". An empty
                // description stays empty, so no error panel appears.
                state.ErrorDescription = FormatErrorMessage(state.ErrorDescription);
                UpdatePanels(state);
            }
            else if (p_Message.Name == OAUTH_LOGIN_MESSAGE || p_Message.Name == OAUTH_LOGOUT_MESSAGE)
            {
                // Login and logout both start from a clean state: no token, authorization panel
                // shown, other panels hidden.
                AccessToken = null;
                UpdatePanels(new AuthorizationState());
            }
        }

        protected string GetLogoutRequestUri()
        {
            // Appends a "logout" path segment to the platform endpoint URI.
            AldevelUriBuilder uriBuilder = new AldevelUriBuilder(AldevelSettings.CloudPlatformEndpointUri);
            uriBuilder.AppendToPath("logout");
            return uriBuilder.Uri;
        }

        protected string PrepareAuthorizationRequest()
        {
            // The same redirect URI goes into the stored state and into the request, so the two
            // agree.
            string redirectUri = GetRedirectUri();
            AuthorizationState state = AuthorizationClient.CreateNewState("Sitecore", redirectUri);

            HttpCookie cookie = AuthorizationClient.CreateAuthorizationStateCookie("AldevelOAuthAuthorizationState", state);
            // The cookie is set on this response before the URI is returned, so the browser
            // already holds it when the completion message is handled. Its name must match the one
            // read in HandleMessage.
            Page.Response.SetCookie(cookie);

            const string scope = "full";
            // Client ID and state value come from the newly created state. The requested scope is
            // fixed to "full".
            return AuthorizationClient.GetImplicitAuthorizationRequestUri(AldevelSettings.CloudAuthorizationEndpointUri, state.ClientId, state.State, redirectUri, scope);
        }

        protected void RegisterNotifyAuthorizationCompleteScript()
        {
            string script = GenerateNotifyAuthorizationCompleteFunction();
            // Registered under a fixed key per control type, so several instances of one type emit
            // the block only once.
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "NotifyAuthorizationComplete", script, true);
        }

        protected virtual void UpdatePanels(AuthorizationState p_State)
        {
            Precondition.NotNull(p_State, () => p_State);

            // A token without an error hides the authorization panel and shows the logout and
            // success panels. An aborted state (error plus IsAborted) shows the authorization and
            // error panels and hides logout. An empty state shows only the authorization panel.
            bool isConnected = !string.IsNullOrEmpty(p_State.AccessToken);
            bool hasError = !string.IsNullOrEmpty(p_State.ErrorDescription);
            bool showAuthorizationPanel = !(isConnected || hasError) || p_State.IsAborted;

            if (AuthorizationPanel != null)
            {
                AuthorizationPanel.Visible = showAuthorizationPanel;
            }

            if (LogoutPanel != null)
            {
                LogoutPanel.Visible = !showAuthorizationPanel;
            }

            if (SuccessPanel != null)
            {
                SuccessPanel.Visible = isConnected;
            }

            if (ErrorPanel != null)
            {
                ErrorPanel.Visible = hasError;

                // The text is HTML-encoded and sent to the client through the Sheer response; the
                // server control itself is not changed.
                if (ErrorMessageControl != null && !string.IsNullOrEmpty(p_State.ErrorDescription))
                {
                    SheerResponse.SetInnerHtml(ErrorMessageControl.ID, HtmlUtil.HtmlEncode(p_State.ErrorDescription));
                }
            }
        }

        private string GetRedirectUri()
        {
            // Keeps only the scheme, host and port, dropping path and query. RedirectPath supplies
            // the leading slash.
            string host = Page.Request.Url.GetLeftPart(UriPartial.Authority).TrimEnd('/');
            return host + RedirectPath;
        }

        private string GenerateNotifyAuthorizationCompleteFunction()
        {
            // The placeholder becomes the message name as a quoted JavaScript string. The function
            // posts it to the caller window's top-level scForm only when that object and its
            // postMessage exist; otherwise it does nothing.
            return @"
                function notifyAuthorizationComplete(callerWindow) {
                    if (callerWindow && callerWindow.top && callerWindow.top.scForm && callerWindow.top.scForm.postMessage) {
                        callerWindow.top.scForm.postMessage({AUTHORIZATION_COMPLETED_MESSAGE});
                    }
                }".Replace("{AUTHORIZATION_COMPLETED_MESSAGE}", HttpUtility.JavaScriptStringEncode(AUTHORIZATION_COMPLETED_MESSAGE, true));
        }

        private string FormatErrorMessage(string p_ErrorMessage)
        {
            string formattedErrorMessage = p_ErrorMessage;
            if (!string.IsNullOrEmpty(formattedErrorMessage))
            {
                // A description that already ends in '.' gets no second period.
                if (!formattedErrorMessage.EndsWith("."))
                {
                    formattedErrorMessage += ".";
                }
                formattedErrorMessage += " Please retry.";
            }
            return formattedErrorMessage;
        }
    }
}
