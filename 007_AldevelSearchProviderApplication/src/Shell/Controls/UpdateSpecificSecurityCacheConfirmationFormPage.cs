/*
 * A confirmation step in the specific security cache wizard. It only appears when the previous
 * page recorded in the shared state that the entity was not found. It tells the user which entity
 * is missing, and on Yes still updates the cache for that entity name and type. Errors are logged
 * and shown through ErrorLiteral.
 */
using System;
using System.Reflection;
using Aldevel.SearchProvider.Applications.States;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.Security;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  public class UpdateSpecificSecurityCacheConfirmationFormPage : AbstractAldevelStatefulWizardFormPage<AldevelSecurityCacheState>
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly ISecurityCacheUpdater m_SecurityCacheUpdater;

    protected Literal ErrorLiteral;
    protected Literal ConfirmationMessage;

    public UpdateSpecificSecurityCacheConfirmationFormPage()
      : this(new SecurityCacheUpdaterWrapper())
    {
    }

    public UpdateSpecificSecurityCacheConfirmationFormPage(ISecurityCacheUpdater p_SecurityCacheUpdater)
    {
      Precondition.NotNull(p_SecurityCacheUpdater, () => p_SecurityCacheUpdater);

      m_SecurityCacheUpdater = p_SecurityCacheUpdater;
      // The handler is attached in the constructor, so the message is rebuilt during every
      // PreRender. By then the shared state holds the values set by the previous page.
      PreRender += OnPreRender;
    }

    protected override void OnLoad(EventArgs p_Args)
    {
      base.OnLoad(p_Args);
      ErrorLiteral.Visible = false;
    }

    private void OnPreRender(object p_Sender, EventArgs p_EventArgs)
    {
      UpdateLiteralWithCurrentState();
    }

    public override bool ActivePageChangingToNextPage()
    {
      bool success = false;

      try
      {
        // The name and type come from CurrentState as the previous page stored them, not from any
        // input on this page.
        m_SecurityCacheUpdater.UpdateEntity(CurrentState.EntityName, CurrentState.EntityType.Type);
        success = true;
      }
      catch (Exception exception)
      {
        s_Logger.Error(exception.Message, exception);
        ErrorLiteral.Visible = true;
      }

      return success;
    }

    /// <summary>
    /// The page is skipped whenever the entity exists, because the previous page has already
    /// updated the cache in that case.
    /// </summary>
    public override bool ShouldDisplayPage()
    {
      return !CurrentState.EntityExists;
    }

    private void UpdateLiteralWithCurrentState()
    {
      if (!CurrentState.EntityExists)
      {
        // For example, with a type name of "Role" and an entity name of "editors", the text
        // becomes: The Role 'editors' doesn't exist in Sitecore.
        ConfirmationMessage.Text = string.Format("The {0} '{1}' doesn't exist in Sitecore.", CurrentState.EntityType.Name, CurrentState.EntityName);
      }
    }
  }
}
