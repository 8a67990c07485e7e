/*
 * Read-only image values: a URL, int width and height, and their CSS attribute strings.
 */
using System;

namespace Aldevel.UI.Parameters
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IImageProperties
  {
    string Url { get; }

    int Width { get; }

    int Height { get; }

    string WidthCssAttribute { get; }

    string HeightCssAttribute { get; }
  }
}
