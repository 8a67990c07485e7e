/*
 * Reports the page mode: page editor, preview, or preview with a simulated device.
 */
namespace Aldevel.Framework.Utils
{
  public interface IPageMode
  {
    bool IsPageEditor();

    bool IsPreview();

    bool IsSimulatedDevicePreviewing();
  }
}
