namespace Aldevel.Framework.Utils
{
  /// <summary>
  /// Wrapper class around Sitecore.Context.PageMode
  /// </summary>
  public class PageModeWrapper : IPageMode
  {
    /// <summary>
    /// Returns the Sitecore.Context.PageMode.IsPageEditor value of the wrapped class.
    /// </summary>
    public bool IsPageEditor()
    {
      // Reads the current request's Sitecore context on each call, so results follow whatever
      // request is active.
      return Sitecore.Context.PageMode.IsPageEditor;
    }

    /// <summary>
    /// Returns the Sitecore.Context.PageMode.IsPreview value of the wrapped class.
    /// </summary>
    public bool IsPreview()
    {
      return Sitecore.Context.PageMode.IsPreview;
    }

    /// <summary>
    /// Returns the Sitecore.Context.PageMode.IsSimulatedDevicePreviewing value of the wrapped class.
    /// </summary>
    public bool IsSimulatedDevicePreviewing()
    {
      return Sitecore.Context.PageMode.IsSimulatedDevicePreviewing;
    }
  }
}
