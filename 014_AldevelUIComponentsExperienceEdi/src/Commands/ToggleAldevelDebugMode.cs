using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.UI.Components.ExperienceEditor.Dependencies;
using Aldevel.UI.Core.Helpers;
using Sitecore.Shell.Framework.Commands;

namespace Aldevel.UI.Components.ExperienceEditor.Commands
{
  /// <summary>
  /// Class ToggleAldevelDebugMode.
  /// Implements the <see cref="Sitecore.Shell.Framework.Commands.Command" />
  /// </summary>
  /// <seealso cref="Sitecore.Shell.Framework.Commands.Command" />
  public class ToggleAldevelDebugMode : Command
  {
    private readonly ISitecoreRegistry m_SitecoreRegistry;
    private readonly ISheerResponse m_SheerResponse;

    /// <summary>
    /// Initializes a new instance of the <see cref="ToggleAldevelDebugMode"/> class.
    /// </summary>
    public ToggleAldevelDebugMode()
      : this(StaticExperienceEditorServiceFetcher.GetService<ISitecoreRegistry>(), StaticExperienceEditorServiceFetcher.GetService<ISheerResponse>())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ToggleAldevelDebugMode"/> class.
    /// </summary>
    /// <param name="p_SitecoreRegistry">The p sitecore registry.</param>
    /// <param name="p_SheerResponse">The p sheer response.</param>
    internal ToggleAldevelDebugMode(ISitecoreRegistry p_SitecoreRegistry, ISheerResponse p_SheerResponse)
    {
      Precondition.NotNull(p_SitecoreRegistry, () => p_SitecoreRegistry);
      Precondition.NotNull(p_SheerResponse, () => p_SheerResponse);

      m_SitecoreRegistry = p_SitecoreRegistry;
      m_SheerResponse = p_SheerResponse;
    }

    /// <summary>
    /// Executes the command in the specified context.
    /// </summary>
    /// <param name="p_Context">The context in which the command is executed.</param>
    public override void Execute(CommandContext p_Context)
    {
      // Reads the stored state, saves the opposite, then tells the client the new value, so the
      // page and the registry stay in step.
      bool isDebugModeEnabled = IsDebugModeEnabled();
      SetDebugModeEnabled(!isDebugModeEnabled);

      TriggerClientSideShowDebugInformation(!isDebugModeEnabled);
    }

    /// <summary>
    /// Queries and updates the state of the command accordingly.
    /// </summary>
    /// <param name="p_Context">The p_Context.</param>
    /// <returns>CommandState.</returns>
    public override CommandState QueryState(CommandContext p_Context)
    {
      // Enabled marks the button as on in the ribbon, and Default shows it as off.
      return !IsDebugModeEnabled() ? CommandState.Default : CommandState.Enabled;
    }


    /// <summary>
    /// Triggers the client code to make debug appears.
    /// </summary>
    /// <param name="p_ShouldShowDebug">if set to <c>true</c> [p_Should show debug].</param>
    private void TriggerClientSideShowDebugInformation(bool p_ShouldShowDebug)
    {
      // Runs inside the page editor frame. The ribbon refresh updates the button state reported by
      // QueryState.
      m_SheerResponse.JavascriptEval(string.Format("(function() {{ window.top.scAldevelShowDebugInformation({0}); scRefreshRibbon(); }})();", p_ShouldShowDebug ? "true" : "false"));
    }

    /// <summary>
    /// Determines whether [is debug mode enabled].
    /// </summary>
    /// <returns><c>true</c> if [is debug mode enabled]; otherwise, <c>false</c>.</returns>
    private bool IsDebugModeEnabled()
    {
      // The registry key is per user, so each editor has their own debug setting. It defaults to
      // off when not set.
      return m_SitecoreRegistry.GetBool("/Current_User/Page Editor/Show/Aldevel/Debug Mode", false);
    }

    /// <summary>
    /// Sets the debug mode enabled.
    /// </summary>
    /// <param name="p_Value">if set to <c>true</c> [p_ Value].</param>
    private void SetDebugModeEnabled(bool p_Value)
    {
      m_SitecoreRegistry.SetBool("/Current_User/Page Editor/Show/Aldevel/Debug Mode", p_Value);
    }
  }
}
