/*
 * Wizard page that is always displayed and lets the user move forward only once the authorization
 * control has produced an access token, which it then stores in the shared organization state.
 * SetCurrentState must be called before the page is left, since ActivePageChangingToNextPage
 * writes to that state.
 */
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.Applications.HtmlControls.OAuth;
using Aldevel.SearchProvider.Applications.States;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  public class ConnectToAldevelCloudWizardFormPage: AldevelWizardFormPage, IStatefulWizardFormPage<IOrganizationWizardState>
  {
    #region Fields  
    private IOrganizationWizardState m_CurrentState;

    // ReSharper disable InconsistentNaming
    protected System.Web.UI.Control PerformAuthorization;
    // ReSharper restore InconsistentNaming
    #endregion

    #region Overridden methods
    /// <inheritdoc />
    public override bool ShouldDisplayPage()
    {
      return true;
    }

    /// <inheritdoc />
    public override bool ActivePageChangingToNextPage()
    {
      bool proceedToNextPage = base.ActivePageChangingToNextPage();
      string accessToken = "";

      // Assume that the control is AuthorizationLink.
      AuthorizationLink authorizationLink = PerformAuthorization as AuthorizationLink;
      // When the control is an AuthorizationLink, the base result is replaced by whether a
      // non-empty token was obtained. Otherwise the base result decides, and an empty token is
      // stored if it allows the move.
      if (authorizationLink != null)
      {
        accessToken = authorizationLink.AccessToken;
        proceedToNextPage = !string.IsNullOrEmpty(accessToken);
      }

      if (proceedToNextPage)
      {
        m_CurrentState.AccessToken = accessToken;
      }

      return proceedToNextPage;
    }
    #endregion

    #region IStatefulWizardFormPage members
    public void SetCurrentState(IOrganizationWizardState p_CurrentState)
    {
      m_CurrentState = p_CurrentState;
    }
    #endregion
  }
}
