/*
 * Cloneable options for item URLs: server URL inclusion, language, URL shortening and site
 * context; GetItemUrl builds an item's URL.
 */
using System;
using Aldevel.Framework.Items;
using Aldevel.Framework.Sites;
using Sitecore.Globalization;
using Sitecore.Links;
using Sitecore.Sites;

namespace Aldevel.Framework.Links
{
  public interface IUrlOptions : ICloneable
  {
    bool AlwaysIncludeServerUrl { get; set; }

    Language Language { get; set; }

    bool ShortenUrls { get; set; }

    ISiteContext Site { get; set; }

    /// <summary>
    /// Marked Obsolete, so any use of the raw Sitecore UrlOptions is flagged at build time.
    /// </summary>
    [Obsolete( "This property will be removed in a future release." )]
    UrlOptions UrlOptions { get; }

    string GetItemUrl(IItem p_Item);
  }
}
