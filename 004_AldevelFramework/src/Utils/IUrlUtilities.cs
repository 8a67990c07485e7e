/*
 * Builds item and media URLs with default or custom options, media URLs at a given width and
 * height, and server URLs. It also gets sites by name and the instance name, and checks whether a
 * URL is absolute. SafeGetServerUrl takes a default URL alongside the lookup.
 */
using Aldevel.Framework.Items;
using Aldevel.Framework.Links;
using Sitecore.Sites;

namespace Aldevel.Framework.Utils
{
  public interface IUrlUtilities
  {
    IUrlOptions GetDefaultUrlOptions();

    IMediaUrlOptions GetDefaultMediaUrlOptions();

    string GetInstanceName();

    string GetItemUrl(IItem p_Item, IUrlOptions p_UrlOptions);

    string GetMediaUrl(IItem p_Item);

    string GetMediaUrl(IItem p_Item, IMediaUrlOptions p_MediaUrlOptions);

    string GetMediaUrl(IItem p_Item, int p_Width, int p_Height);

    string GetServerUrl();

    /// <summary>
    /// The server URL of the current request, whatever the configuration says.
    /// </summary>
    string GetWebUtilServerUrl();

    string SafeGetServerUrl(string p_DefaultUrl);

    SiteContext GetSite(string p_SiteName);

    bool IsAbsoluteUrl(string p_Url);
  }
}
