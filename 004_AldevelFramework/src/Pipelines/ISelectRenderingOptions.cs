/*
 * Options for selecting renderings; ShowTree is the only setting.
 */
namespace Aldevel.Framework.Pipelines
{
  public interface ISelectRenderingOptions
  {
    bool ShowTree { get; set; }
  }
}
