namespace Aldevel.UI.Controls.Controls.Helpers
{
  /// <summary>
  /// Constants used in the Controls project.
  /// </summary>
  public static class ControlsConstants
  {
    /// <summary>
    /// The default CSS class for Sitecore content controls.
    /// </summary>
    public const string CONTENT_CONTROL_CSS_CLASS = "scContentControl";
  }
}
