/*
 * Page that ends an OAuth2 implicit authorization in a popup and shows the outcome in
 * MessageLabel. CreateChildControls builds an ImplicitCallbackHandler, wires its success, failure
 * and script events, and adds it to the form. OnLoad registers the notifyAuthorizationComplete
 * function, which tells the opener window and closes the popup. The handler's generated script and
 * the manual redirect link both call this function.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Aldevel.Framework.Security.OAuth2;
using Aldevel.SearchProvider.Applications.HtmlControls.OAuth;

namespace Aldevel.SearchProvider.Applications.OAuth
{
  public class AuthorizationLinkCallback : Page
  {
    protected Label MessageLabel;
    protected HyperLink ManualRedirectLink;

    private ImplicitCallbackHandler m_AuthorizationHandler;

    protected override void CreateChildControls()
    {
      base.CreateChildControls();

      m_AuthorizationHandler = new ImplicitCallbackHandler();

      m_AuthorizationHandler.AuthorizationSuccessful += HandleAuthorizationSuccessful;
      m_AuthorizationHandler.AuthorizationFailed += HandleAuthorizationFailed;
      m_AuthorizationHandler.GenerateNotifyAuthorizationCompletedScript += HandleGenerateNotifyAuthorizationCompletedScript;

      // Adding the handler to the form puts it in the page's control tree, so it takes part in the
      // page lifecycle.
      Form.Controls.Add(m_AuthorizationHandler);
    }

    protected override void OnLoad(EventArgs p_Args)
    {
      try
      {
        // Registered first so the function exists for both the generated script and the manual
        // link. An OAuthException raised inside this block puts its message in the label instead.
        RegisterAuthorizationCompletedScript();

        base.OnLoad(p_Args);

        ManualRedirectLink.Attributes["onclick"] = "window.notifyAuthorizationComplete();";
      }
      catch (OAuthException ex)
      {
        MessageLabel.Text = ex.Message;
      }
    }

    private void HandleAuthorizationSuccessful(object p_Sender, AuthorizationEventArgs p_Args)
    {
      MessageLabel.Text = "Authentication performed successfully";
    }

    private void HandleAuthorizationFailed(object p_Sender, AuthorizationEventArgs p_Args)
    {
      MessageLabel.Text = p_Args.State.ErrorDescription;
    }

    private void HandleGenerateNotifyAuthorizationCompletedScript(object p_Sender, GenerateNotifyAuthorizationCompletedScriptEventArgs p_Args)
    {
      // A zero-delay timeout defers the call until the current script has finished running.
      p_Args.ClientScript = "window.setTimeout(notifyAuthorizationComplete, 0);";
    }

    private void RegisterAuthorizationCompletedScript()
    {
      // The opener is notified only if it exists and defines the same function, but the popup
      // closes in either case.
      string script =
        @"
                function notifyAuthorizationComplete() {
                    if (window.opener && window.opener.notifyAuthorizationComplete) {
                        window.opener.notifyAuthorizationComplete(window.opener);
                    }
                    window.close();
                }
            ";

      ClientScript.RegisterClientScriptBlock(GetType(), "NotifyAuthorizationComplete", script, true);
    }
  }
}
