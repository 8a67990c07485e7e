/*
 * Settings of a rendering reference, which hold its parameters.
 */
namespace Aldevel.Framework.Renderings
{
  public interface IRenderingSettings
  {
    IRenderingParameters Parameters { get; }
  }
}
