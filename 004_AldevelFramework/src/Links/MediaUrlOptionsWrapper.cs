/*
 * Wraps a Sitecore MediaUrlOptions object so framework code can read and change media URL settings
 * and produce media URLs through IMediaUrlOptions. Every property reads or writes the wrapped
 * options directly, so changes made through the wrapper and through the MediaUrlOptions property
 * land on the same object.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Extensions;
using Aldevel.Framework.Items;

using Sitecore.Data.Items;
using Sitecore.Resources.Media;

namespace Aldevel.Framework.Links
{
  public class MediaUrlOptionsWrapper : IMediaUrlOptions
  {
    private readonly MediaUrlOptions m_Options;

    public MediaUrlOptionsWrapper( MediaUrlOptions p_Options )
    {
      Precondition.NotNull( p_Options, () => p_Options );

      m_Options = p_Options;
    }

    public Sitecore.Globalization.Language Language
    {
      get { return m_Options.Language; }
      set { m_Options.Language = value; }
    }

    public string VirtualFolder
    {
      get { return m_Options.VirtualFolder; }
      set { m_Options.VirtualFolder = value; }
    }

    public MediaUrlOptions MediaUrlOptions
    {
      get
      {
        return m_Options;
      }
    }

    public bool MediaAlwaysIncludeServerUrl
    {
      get { return m_Options.AlwaysIncludeServerUrl; }
      set { m_Options.AlwaysIncludeServerUrl = value; }
    }

    public string MediaLinkServerUrl
    {
      get { return m_Options.MediaLinkServerUrl; }
      set { m_Options.MediaLinkServerUrl = value; }
    }

    public object Clone()
    {
      return new MediaUrlOptionsWrapper( m_Options.Clone() );
    }

    /// <summary>
    /// The item's underlying Sitecore item is converted to MediaItem with an explicit cast before
    /// MediaManager builds the URL from these options.
    /// </summary>
    public string GetMediaUrl( IItem p_Item )
    {
      Precondition.NotNull( p_Item, () => p_Item );

      return MediaManager.GetMediaUrl( (MediaItem)p_Item.SitecoreItem, m_Options );
    }
  }
}
