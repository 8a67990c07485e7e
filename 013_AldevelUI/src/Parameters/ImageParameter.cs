using System;

namespace Aldevel.UI.Parameters
{
  /// <summary>
  /// <see cref="IImageParameter"/> implementation.
  /// </summary>
  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class ImageParameter : IImageParameter
  {
    /// <summary>
    /// Null means "not set", which HasWidth reports; a set value of 0 is still treated as
    /// specified.
    /// </summary>
    private Int32? m_Width;

    private Int32? m_Height;

    /// <summary>
    /// Gets and sets the media ID.
    /// </summary>
    public string MediaId { get; set; }

    /// <summary>
    /// Gets and sets the media width. Default value is <c>0</c>. A negative value is stored as <c>0</c>.
    /// </summary>
    public int Width 
    {
      get { return m_Width ?? 0;  }
      // A negative width is clamped to 0, yet HasWidth becomes true, so the media item's width is
      // no longer used.
      set { m_Width = Math.Max(0, value);} 
    }

    public bool HasWidth
    {
      get { return m_Width != null; }
    }

    /// <summary>
    /// Gets and sets the media height. Default value is <c>0</c>. A negative value is stored as <c>0</c>.
    /// </summary>
    public int Height 
    {
      get { return m_Height ?? 0; }
      // Same clamping as Width: -5 is stored as 0 and counts as specified.
      set { m_Height = Math.Max(0, value); } 
    }

    public bool HasHeight
    {
      get { return m_Height != null; }
    }
  }
}
