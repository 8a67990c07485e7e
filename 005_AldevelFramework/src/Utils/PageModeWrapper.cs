/*
 * Reports the current request's page mode by reading Sitecore's Context.PageMode on each call:
 * Experience Editor, preview, or simulated device preview.
 */
using Sitecore;

namespace Aldevel.Framework.Utils
{
  public class PageModeWrapper : IPageMode
  {
    public bool IsPageEditor()
    {
      return Context.PageMode.IsExperienceEditor;
    }

    public bool IsPreview()
    {
      return Context.PageMode.IsPreview;
    }

    public bool IsSimulatedDevicePreviewing()
    {
      return Context.PageMode.IsSimulatedDevicePreviewing;
    }
  }
}
