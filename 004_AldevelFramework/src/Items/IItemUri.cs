/*
 * Identifies one item version by database, item ID, language and version, with string forms and
 * the wrapped Sitecore ItemUri.
 */
using Sitecore.Data;
using Sitecore.Globalization;

namespace Aldevel.Framework.Items
{
  public interface IItemUri
  {
    string DatabaseName { get; }
    string DataUri { get; }
    string DefaultUri { get; }
    ID ItemId { get; }
    Language Language { get; }
    ItemUri SitecoreItemUri { get; }
    string UrlString { get; }
    Sitecore.Data.Version Version { get; }
  }
}
