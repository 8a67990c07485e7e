/*
 * Base for shell commands that open a Sitecore control as a modal dialog. A subclass supplies
 * ControlUri, and Execute turns it into a URL through the UI utility and shows it with the
 * optional Width and Height. When the feature resolver reports the control panel inside the shell,
 * Execute also broadcasts the same dialog command to the Shell frame.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Utils;
using Sitecore.Shell.Framework.Commands;

namespace Aldevel.SearchProvider.Applications.Shell.Commands
{
  public abstract class OpenDialogCommand : Command
  {
    private readonly ISitecoreContext m_Context;
    private readonly IUiUtil m_UiUtil;
    private readonly ISitecoreFeaturesResolver m_FeatureResolver;

    public string Width
    {
      get;
      set;
    }

    public string Height
    {
      get;
      set;
    }

    protected abstract string ControlUri
    {
      get;
    }

    public OpenDialogCommand() : this(new SitecoreContextWrapper(), new UiUtilWrapper(), new SitecoreFeaturesResolver())
    {
    }

    public OpenDialogCommand(ISitecoreContext p_Context, IUiUtil p_UiUtil, ISitecoreFeaturesResolver p_FeatureResolver)
    {
      // All three dependencies are checked for null before assignment, so Execute can use them
      // without further checks.
      Precondition.NotNull(p_Context, () => () => p_Context);
      Precondition.NotNull(p_UiUtil, () => () => p_UiUtil);
      Precondition.NotNull(p_FeatureResolver, () => () => p_FeatureResolver);

      m_Context = p_Context;
      m_UiUtil = p_UiUtil;
      m_FeatureResolver = p_FeatureResolver;
    }

    public override void Execute(CommandContext p_Context)
    {
      var clientResponse = m_Context.ClientPage.ClientResponse;
      // Unset sizes are sent as empty strings rather than null.
      var dialogCommand = clientResponse.ShowModalDialog(m_UiUtil.GetUri(ControlUri), Width ?? string.Empty, Height ?? string.Empty);

      if (m_FeatureResolver.HasControlPanelInsideShell())
      {
        clientResponse.Broadcast(dialogCommand, "Shell");
      }
    }
  }
}
