/*
 * Wraps Sitecore's UrlOptions behind IUrlOptions, forwarding each setting to the wrapped object
 * and building item URLs through LinkManager with it. The wrapped object is shared with callers of
 * the UrlOptions property, so changes made on either side are seen by both.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Sites;

using Sitecore.Globalization;
using Sitecore.Links;

namespace Aldevel.Framework.Links
{
  public class UrlOptionsWrapper : IUrlOptions
  {
    private readonly UrlOptions m_Options;

    public UrlOptionsWrapper( UrlOptions p_Options )
    {
      Precondition.NotNull( p_Options, () => p_Options );

      m_Options = p_Options;
    }

    public bool AlwaysIncludeServerUrl
    {
      get { return m_Options.AlwaysIncludeServerUrl; }
      set { m_Options.AlwaysIncludeServerUrl = value; }
    }

    public Language Language
    {
      get { return m_Options.Language; }
      set { m_Options.Language = value; }
    }

    public bool ShortenUrls
    {
      get { return m_Options.ShortenUrls; }
      set { m_Options.ShortenUrls = value; }
    }

    /// <summary>
    /// The getter creates a new SiteContextWrapper on each read, so two reads give different
    /// wrapper objects around the same site. The setter maps a null wrapper to a null site.
    /// </summary>
    public ISiteContext Site
    {
      get
      {
        if( m_Options.Site == null )
          return null;

        return new SiteContextWrapper( m_Options.Site );
      }
      set { m_Options.Site = ( value != null ) ? value.SiteContext : null; }
    }

    public UrlOptions UrlOptions
    {
      get
      {
        return m_Options;
      }
    }

    public object Clone()
    {
      return new UrlOptionsWrapper( (UrlOptions)m_Options.Clone() );
    }

    public string GetItemUrl( Items.IItem p_Item )
    {
      Precondition.NotNull( p_Item, () => p_Item );

      return LinkManager.GetItemUrl( p_Item.SitecoreItem, m_Options );
    }
  }
}
