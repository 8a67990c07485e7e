/*
 * Concrete authorization control that builds its own panels and link buttons and drives the login
 * round trip from the browser. Clicking the authorize link posts oauth:login, hides that link and
 * shows a confirm link. The server then resets the state, stores a new authorization cookie and
 * evaluates a window.open call for the request URI. After signing in, the user clicks the confirm
 * link. It posts the completion message, which the base class handles before UpdatePanels adjusts
 * panels and client classes. The logout link restores both links and posts oauth:logout, which
 * opens the cloud logout URI in a new window.
 */
using System;
using System.Web;
using System.Web.UI;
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
    /// Handles the OAuth authorization workflow through a <see cref="Sitecore"/> component.
    /// </summary>
    /// <remarks>
    /// This component should be added to an existing <see cref="Sitecore.Web.UI.XamlSharp.Xaml.WebControlAdapter"/>. If used
    /// on its own, some essential <see cref="Sitecore"/> JavaScript evaluation methods would be missing.
    /// </remarks>
    public class AuthorizationLink
        : AuthorizationControl
    {
        /// <summary>
        /// Captions live in ViewState, and LoadChildControls gives them defaults when empty. They
        /// are copied into anchors and literals only when those controls are first created, so
        /// later changes don't reach existing controls.
        /// </summary>
        public string AuthorizationLinkCaption
        {
            get
            {
                return GetViewStateString("AuthorizationLinkCaption");
            }
            set
            {
                if (value != AuthorizationLinkCaption)
                {
                    SetViewStateString("AuthorizationLinkCaption", value);
                }
            }
        }

        public string AuthorizationPendingCaption
        {
            get
            {
                return GetViewStateString("AuthorizationPendingCaption");
            }
            set
            {
                if (value != AuthorizationPendingCaption)
                {
                    SetViewStateString("AuthorizationPendingCaption", value);
                }
            }
        }

        public string LogoutLinkCaption
        {
            get
            {
                return GetViewStateString("LogoutLinkCaption");
            }
            set
            {
                if (value != LogoutLinkCaption)
                {
                    SetViewStateString("LogoutLinkCaption", value);
                }
            }
        }

        public string AuthorizationSuccessfulCaption
        {
            get
            {
                return GetViewStateString("AuthorizationSuccessfulCaption");
            }
            set
            {
                if (value != AuthorizationSuccessfulCaption)
                {
                    SetViewStateString("AuthorizationSuccessfulCaption", value);
                }
            }
        }

        /// <summary>
        /// Script evaluated on the client after an update whose state carries an access token. When
        /// empty, nothing runs.
        /// </summary>
        public string AuthorizationSuccessfulClientAction
        {
            get
            {
                return GetViewStateString("AuthorizationSuccessfulClientAction");
            }
            set
            {
                if (value != AuthorizationSuccessfulClientAction)
                {
                    SetViewStateString("AuthorizationSuccessfulClientAction", value);
                }
            }
        }

        /// <summary>
        /// The space in the path is percent-encoded. The base class appends this path to the
        /// request authority to form the redirect URI.
        /// </summary>
        protected override string RedirectPath
        {
            get
            {
                return "/sitecore%20modules/Web/Aldevel/OAuth/AuthorizationLinkCallback.aspx";
            }
        }

        /// <summary>
        /// The panel overrides return fields that LoadChildControls assigns. They are null before
        /// it runs.
        /// </summary>
        protected override Sitecore.Web.UI.HtmlControls.Control AuthorizationPanel
        {
            get
            {
                return m_AuthorizationPanel;
            }
        }

        protected override Sitecore.Web.UI.HtmlControls.Control LogoutPanel
        {
            get
            {
                return m_LogoutPanel;
            }
        }

        protected override Sitecore.Web.UI.HtmlControls.Control SuccessPanel
        {
            get
            {
                return m_SuccessPanel;
            }
        }

        protected override Sitecore.Web.UI.HtmlControls.Control ErrorPanel
        {
            get
            {
                return m_ErrorPanel;
            }
        }

        protected override Sitecore.Web.UI.HtmlControls.Control ErrorMessageControl
        {
            get
            {
                return m_ErrorMessageLiteral;
            }
        }

        /// <summary>
        /// Defaults that LoadChildControls applies to captions left empty.
        /// </summary>
        private const string DEFAULT_LINK_CAPTION = "Connect to Aldevel Cloud";

        private const string DEFAULT_SUCCESS_CAPTION = "Connection successful, click Next to proceed.";

        private const string DEFAULT_LOGOUT_CAPTION = "Logout from Aldevel Cloud";

        private const string DEFAULT_PENDING_CAPTION = "Continue";

        /// <summary>
        /// Base names passed to GetID to find or create each child control.
        /// </summary>
        private const string AUTHORIZATION_PANEL_CONTROL_ID = "AuthorizationPanel";

        private const string AUTHORIZATION_LINK_CONTROL_ID = "AuthorizationLink";

        private const string CONFIRM_AUTHORIZATION_LINK_CONTROL_ID = "ConfirmAuthorizationLink";

        private const string LOGOUT_PANEL_CONTROL_ID = "LogoutPanel";

        private const string LOGOUT_LINK_CONTROL_ID = "LogoutLink";

        private const string SUCCESS_PANEL_CONTROL_ID = "SuccessPanel";

        private const string ERROR_PANEL_CONTROL_ID = "ErrorPanel";

        private const string ERROR_MESSAGE_CONTROL_ID = "ErrorMessageLiteral";

        private readonly ISitecoreContext m_SitecoreContext;

        /// <summary>
        /// Child controls assigned through LoadChildControls in OnLoad. The client scripts and
        /// UpdatePanels read them, so they must be set first.
        /// </summary>
        private Border m_AuthorizationPanel;

        private HtmlAnchor m_AuthorizeAnchor;

        private HtmlAnchor m_ConfirmAuthorizeAnchor;

        private Border m_LogoutPanel;

        private HtmlAnchor m_LogoutAnchor;

        private Border m_SuccessPanel;

        private Border m_ErrorPanel;

        private Literal m_ErrorMessageLiteral;

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthorizationLink"/> class.
        /// </summary>
        public AuthorizationLink()
            : this(new OAuthClient(), new AldevelSettings(new SettingsWrapper()), new SheerResponseWrapper(), new SitecoreContextWrapper())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthorizationLink"/> class.
        /// </summary>
        public AuthorizationLink(IOAuthClient p_OAuthClient, IAldevelSettings p_AldevelSettings, ISheerResponse p_SheerResponse, ISitecoreContext p_SitecoreContext)
            : base(p_OAuthClient, p_AldevelSettings, p_SheerResponse)
        {
            // Rejects a null context; the base constructor checks the other dependencies.
            Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
            m_SitecoreContext = p_SitecoreContext;
        }

        protected override void OnLoad(EventArgs p_Args)
        {
            base.OnLoad(p_Args);
            // LoadChildControls runs first because the panel fields and anchor client IDs it sets
            // are needed by the scripts and by later panel updates.
            LoadChildControls();
            RegisterNotifyAuthorizationCompleteScript();
        }

        public override void HandleMessage(Message p_Message)
        {
            // The base handles the message first. For login and logout it clears the token and
            // resets the panels before a window is opened here.
            base.HandleMessage(p_Message);
            // Stays empty for any other message, including completion, so no script is evaluated.
            string requestUri = "";
            if (p_Message.Name == OAUTH_LOGIN_MESSAGE)
            {
                // Creates the state, sets the state cookie and gets the request URI, then wraps it
                // in a window.open call that loads it in a new window.
                requestUri = PrepareAuthorizationRequest();
                requestUri = GetClientWindowOpenScript(requestUri);
            }
            else if (p_Message.Name == OAUTH_LOGOUT_MESSAGE)
            {
                // Opens the cloud logout URI in a new window; the base has already cleared the
                // token.
                requestUri = GetLogoutRequestUri();
                requestUri = GetClientWindowOpenScript(requestUri);
            }

            if (!string.IsNullOrEmpty(requestUri))
            {
                SheerResponse.JavascriptEval(requestUri);
            }
        }

        protected override void DoRender(HtmlTextWriter p_Output)
        {
            // Wraps the children in a div that carries the control's attributes.
            p_Output.Write("<div " + ControlAttributes + ">");
            RenderChildren(p_Output);
            p_Output.Write("</div>");
        }

        protected override void UpdatePanels(AuthorizationState p_State)
        {
            base.UpdatePanels(p_State);

            // Same token test the base uses for the success panel.
            bool authorized = !string.IsNullOrEmpty(p_State.AccessToken);

            if (authorized && !string.IsNullOrEmpty(AuthorizationSuccessfulClientAction))
            {
                SheerResponse.JavascriptEval(AuthorizationSuccessfulClientAction);
            }

            // An aborted flow resets the client links: authorize link shown, confirm link hidden.
            if (!authorized && p_State.IsAborted)
            {
                SheerResponse.JavascriptEval(GetClientInitializeAuthorizationPanelScript());
            }

            // Class attributes are written to the client on every update, whatever the state.
            SheerResponse.SetAttribute(m_AuthorizationPanel.ID, "class", "formSection");
            SheerResponse.SetAttribute(m_ErrorPanel.ID, "class", "formSection errorMessage");
            SheerResponse.SetAttribute(m_LogoutPanel.ID, "class", "formSection");
            SheerResponse.SetAttribute(m_SuccessPanel.ID, "class", "formSection");
        }

        /// <summary>
        /// Ensures that all owned child controls exist.
        /// </summary>
        private void LoadChildControls()
        {
            if (string.IsNullOrEmpty(AuthorizationLinkCaption))
            {
                AuthorizationLinkCaption = DEFAULT_LINK_CAPTION;
            }
            if (string.IsNullOrEmpty(AuthorizationSuccessfulCaption))
            {
                AuthorizationSuccessfulCaption = DEFAULT_SUCCESS_CAPTION;
            }
            if (string.IsNullOrEmpty(AuthorizationPendingCaption))
            {
                AuthorizationPendingCaption = DEFAULT_PENDING_CAPTION;
            }
            if (string.IsNullOrEmpty(LogoutLinkCaption))
            {
                LogoutLinkCaption = DEFAULT_LOGOUT_CAPTION;
            }

            // Load button panels.
            EnsureErrorPanelControls();
            // Panels that are newly created are appended, and render, in this order: error,
            // success, authorization, logout.
            EnsureSuccessPanelControls();
            EnsureAuthorizationPanelControls();
            EnsureLogoutPanelControls();
        }

        /// <summary>
        /// Reuses any control already in the tree under each generated ID and creates only the
        /// missing ones.
        /// </summary>
        private void EnsureAuthorizationPanelControls()
        {
            bool createAuthorizeAnchor = false;
            bool createConfirmAuthorizeAnchor = false;

            m_AuthorizationPanel = FindControl(GetID(AUTHORIZATION_PANEL_CONTROL_ID)) as Border;
            if (m_AuthorizationPanel == null)
            {
                m_AuthorizationPanel = new Border();
                m_AuthorizationPanel.ID = GetID(AUTHORIZATION_PANEL_CONTROL_ID);
                m_AuthorizationPanel.Attributes["class"] = "aldevelPanel formSection";
                // A newly created authorization panel starts visible; the other panels start
                // hidden.
                m_AuthorizationPanel.Visible = true;
                Controls.Add(m_AuthorizationPanel);
            }

            m_AuthorizeAnchor = FindControl(GetID(AUTHORIZATION_LINK_CONTROL_ID)) as HtmlAnchor;
            if (m_AuthorizeAnchor == null)
            {
                createAuthorizeAnchor = true;
                m_AuthorizeAnchor = new HtmlAnchor();
                m_AuthorizeAnchor.ID = GetID(AUTHORIZATION_LINK_CONTROL_ID);
                m_AuthorizeAnchor.Attributes["class"] = "linkButton";
                m_AuthorizeAnchor.InnerText = AuthorizationLinkCaption;
                m_AuthorizeAnchor.HRef = "#";
                m_AuthorizationPanel.Controls.Add(m_AuthorizeAnchor);
            }

            m_ConfirmAuthorizeAnchor = FindControl(GetID(CONFIRM_AUTHORIZATION_LINK_CONTROL_ID)) as HtmlAnchor;
            if (m_ConfirmAuthorizeAnchor == null)
            {
                createConfirmAuthorizeAnchor = true;
                m_ConfirmAuthorizeAnchor = new HtmlAnchor();
                m_ConfirmAuthorizeAnchor.ID = GetID(CONFIRM_AUTHORIZATION_LINK_CONTROL_ID);
                m_ConfirmAuthorizeAnchor.Attributes["class"] = "linkButton";
                // The confirm link starts hidden; the login click script shows it.
                m_ConfirmAuthorizeAnchor.Style[HtmlTextWriterStyle.Display] = "none";
                m_ConfirmAuthorizeAnchor.Attributes["onclick"] = GetClientConfirmAuthorizationScript();
                m_ConfirmAuthorizeAnchor.InnerText = AuthorizationPendingCaption;
                m_ConfirmAuthorizeAnchor.HRef = "#";
                m_AuthorizationPanel.Controls.Add(m_ConfirmAuthorizeAnchor);
            }

            // Add OnClick handlers.
            if (createAuthorizeAnchor)
            {
                // Assigned only after both anchors exist, because the login script embeds both
                // anchors' client IDs.
                m_AuthorizeAnchor.Attributes["onclick"] = GetClientOpenLoginPageScript();
            }

            if (createConfirmAuthorizeAnchor)
            {
                m_ConfirmAuthorizeAnchor.Attributes["onclick"] = GetClientConfirmAuthorizationScript();
            }
        }

        private void EnsureSuccessPanelControls()
        {
            m_SuccessPanel = FindControl(GetID(SUCCESS_PANEL_CONTROL_ID)) as Border;
            if (m_SuccessPanel == null)
            {
                m_SuccessPanel = new Border();
                m_SuccessPanel.ID = GetID(SUCCESS_PANEL_CONTROL_ID);
                m_SuccessPanel.Attributes["class"] = "formSection";
                m_SuccessPanel.Visible = false;
                Controls.Add(m_SuccessPanel);
                // The success caption is fixed as literal text when the panel is created.
                m_SuccessPanel.Controls.Add(new Literal(AuthorizationSuccessfulCaption));
            }
        }

        private void EnsureErrorPanelControls()
        {
            m_ErrorPanel = FindControl(GetID(ERROR_PANEL_CONTROL_ID)) as Border;
            if (m_ErrorPanel == null)
            {
                m_ErrorPanel = new Border();
                m_ErrorPanel.ID = GetID(ERROR_PANEL_CONTROL_ID);
                m_ErrorPanel.Attributes["class"] = "formSection errorMessage";
                m_ErrorPanel.Visible = false;
                Controls.Add(m_ErrorPanel);
            }

            m_ErrorMessageLiteral = FindControl(GetID(ERROR_MESSAGE_CONTROL_ID)) as Literal;
            if (m_ErrorMessageLiteral == null)
            {
                m_ErrorMessageLiteral = new Literal();
                // The base class passes this ID to SetInnerHtml to fill in the error text.
                m_ErrorMessageLiteral.ID = GetID(ERROR_MESSAGE_CONTROL_ID);
                m_ErrorPanel.Controls.Add(m_ErrorMessageLiteral);
            }
        }

        private void EnsureLogoutPanelControls()
        {
            m_LogoutPanel = FindControl(GetID(LOGOUT_PANEL_CONTROL_ID)) as Border;
            if (m_LogoutPanel == null)
            {
                m_LogoutPanel = new Border();
                m_LogoutPanel.ID = GetID(LOGOUT_PANEL_CONTROL_ID);
                m_LogoutPanel.Attributes["class"] = "formSection";
                m_LogoutPanel.Visible = false;
                Controls.Add(m_LogoutPanel);
            }

            m_LogoutAnchor = FindControl(GetID(LOGOUT_LINK_CONTROL_ID)) as HtmlAnchor;
            if (m_LogoutAnchor == null)
            {
                m_LogoutAnchor = new HtmlAnchor();
                m_LogoutAnchor.ID = GetID(LOGOUT_LINK_CONTROL_ID);
                m_LogoutAnchor.Attributes["class"] = "linkButton";
                m_LogoutAnchor.Attributes["onclick"] = GetClientLogoutScript();
                m_LogoutAnchor.HRef = "#";
                m_LogoutAnchor.InnerText = LogoutLinkCaption;

                // The logout link sits inside its own div within the panel.
                HtmlGenericControl container = new HtmlGenericControl("div");
                container.Controls.Add(m_LogoutAnchor);
                m_LogoutPanel.Controls.Add(container);
            }
        }

        private string GetClientOpenLoginPageScript()
        {
            string postMessageScript = GetClientPostMessageScript(OAUTH_LOGIN_MESSAGE);
            // Produces the oauth:login post, then sets display 'none' on the authorize link and
            // 'inline' on the confirm link by their client IDs.
            return string.Format("{0};document.getElementById('{1}').style.display='none';document.getElementById('{2}').style.display='inline';", postMessageScript, m_AuthorizeAnchor.ClientID, m_ConfirmAuthorizeAnchor.ClientID);
        }

        private string GetClientConfirmAuthorizationScript()
        {
            // Posts the completion message, which the base handles by reading the state cookie.
            return GetClientPostMessageScript(AUTHORIZATION_COMPLETED_MESSAGE);
        }

        private string GetClientLogoutScript()
        {
            // Resets the links on the client first, then posts oauth:logout.
            return GetClientInitializeAuthorizationPanelScript() + GetClientPostMessageScript(OAUTH_LOGOUT_MESSAGE);
        }

        private string GetClientPostMessageScript(string p_Message)
        {
            // The message is emitted as a quoted, escaped JavaScript string and posted to the top
            // window's scForm.
            return string.Format("window.top.scForm.postMessage({0});", HttpUtility.JavaScriptStringEncode(p_Message, true));
        }

        private string GetClientWindowOpenScript(string p_Uri)
        {
            // The URI is encoded as a quoted JavaScript string and opened in a new window.
            return string.Format("window.open({0}, '_blank');", HttpUtility.JavaScriptStringEncode(p_Uri, true));
        }

        private string GetClientInitializeAuthorizationPanelScript()
        {
            // Inverse of the login click: authorize link visible, confirm link hidden.
            return string.Format(@"document.getElementById({0}).style.display=""inline"";document.getElementById({1}).style.display=""none"";", HttpUtility.JavaScriptStringEncode(m_AuthorizeAnchor.ClientID, true), HttpUtility.JavaScriptStringEncode(m_ConfirmAuthorizeAnchor.ClientID, true));
        }
    }
}
