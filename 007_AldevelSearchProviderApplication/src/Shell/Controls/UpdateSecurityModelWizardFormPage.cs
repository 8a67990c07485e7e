/*
 * A wizard page that updates expanded permissions for all entities when the user moves past it.
 * The work goes through an IExpandedPermissionsManager, by default a new
 * ExpandedPermissionsManager. Failures are logged and shown through ErrorLiteral.
 */
using System;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.Security;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  public class UpdateSecurityModelWizardFormPage : AldevelWizardFormPage
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly IExpandedPermissionsManager m_ExpandedPermissionsManager;
    protected Literal ErrorLiteral;

    public UpdateSecurityModelWizardFormPage()
      : this(new ExpandedPermissionsManager())
    {
    }

    public UpdateSecurityModelWizardFormPage(IExpandedPermissionsManager p_ExpandedPermissionsManager)
    {
      Precondition.NotNull(p_ExpandedPermissionsManager, () => p_ExpandedPermissionsManager);

      m_ExpandedPermissionsManager = p_ExpandedPermissionsManager;
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      // The error starts hidden on every load, so it only appears for a failure raised in the
      // current request.
      ErrorLiteral.Visible = false;
    }

    /// <summary>
    /// Returns true only when UpdateAllEntities completes. Any exception makes it return false with
    /// the error literal shown.
    /// </summary>
    public override bool ActivePageChangingToNextPage()
    {
      bool success = false;
      try
      {
        m_ExpandedPermissionsManager.UpdateAllEntities();
        success = true;
      }
      catch (Exception ex)
      {
        ErrorLiteral.Visible = true;
        s_Logger.Error(ex.Message, ex);
      }

      return success;
    }
  }
}
