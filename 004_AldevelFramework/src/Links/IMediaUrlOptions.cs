/*
 * Cloneable options for media URLs: virtual folder, server URL settings and language; GetMediaUrl
 * builds an item's media URL.
 */
using System;
using Aldevel.Framework.Items;
using Sitecore.Resources.Media;

namespace Aldevel.Framework.Links
{
  public interface IMediaUrlOptions : ICloneable
  {
    string VirtualFolder { get; set; }

    /// <summary>
    /// Marked Obsolete, so any use of the raw Sitecore MediaUrlOptions is flagged at build time.
    /// </summary>
    [Obsolete( "This property will be removed in a future release." )]
    MediaUrlOptions MediaUrlOptions { get; }

    bool MediaAlwaysIncludeServerUrl { get; set; }

    string MediaLinkServerUrl { get; set; }

    Sitecore.Globalization.Language Language { get; set; }

    string GetMediaUrl(IItem p_Item);
  }
}
