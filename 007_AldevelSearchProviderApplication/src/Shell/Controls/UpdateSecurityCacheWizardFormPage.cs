/*
 * A wizard page that refreshes the whole security cache when the user moves past it. Any exception
 * is logged and shown through ErrorLiteral instead of being thrown.
 */
using System;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.Security;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  public class UpdateSecurityCacheWizardFormPage : AldevelWizardFormPage
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly ISecurityCacheUpdater m_SecurityCacheUpdater;
    protected Literal ErrorLiteral;

    /// <summary>
    /// The default constructor uses a SecurityCacheUpdaterWrapper. The other constructor takes any
    /// ISecurityCacheUpdater, which must not be null.
    /// </summary>
    public UpdateSecurityCacheWizardFormPage()
      : this(new SecurityCacheUpdaterWrapper())
    {
    }

    public UpdateSecurityCacheWizardFormPage(ISecurityCacheUpdater p_SecurityCacheUpdater)
    {
      Precondition.NotNull(p_SecurityCacheUpdater, () => p_SecurityCacheUpdater);

      m_SecurityCacheUpdater = p_SecurityCacheUpdater;
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      // The error starts hidden on each load and is only shown again by a failed refresh in the
      // same request.
      ErrorLiteral.Visible = false;
    }

    /// <summary>
    /// Returns true only when RefreshCache completes. On an exception it returns false after
    /// logging it and showing the error literal.
    /// </summary>
    public override bool ActivePageChangingToNextPage()
    {
      bool success = false;
      try
      {
        m_SecurityCacheUpdater.RefreshCache();
        success = true;
      }
      catch (Exception exception)
      {
        s_Logger.Error(exception.Message, exception);
        ErrorLiteral.Visible = true;
      }

      return success;
    }
  }
}
