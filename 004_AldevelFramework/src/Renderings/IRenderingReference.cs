/*
 * A rendering placed on an item: its ID, placeholder and settings.
 */
using Sitecore.Data;

namespace Aldevel.Framework.Renderings
{
  public interface IRenderingReference
  {
    string Placeholder { get; }
    ID RenderingId { get; }
    IRenderingSettings Settings { get; }
  }
}
