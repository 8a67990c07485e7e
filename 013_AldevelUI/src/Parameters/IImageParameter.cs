/*
 * Mutable image parameter holding a media id and size; HasWidth and HasHeight are read-only flags
 * beside the settable ints.
 */
using System;

namespace Aldevel.UI.Parameters
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IImageParameter
  {
    string MediaId { get; set; }

    int Width { get; set; }

    bool HasWidth { get; }

    int Height { get; set; }

    bool HasHeight { get; }
  }
}
