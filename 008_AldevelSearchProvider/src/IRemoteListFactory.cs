using Sitecore.Configuration;

namespace Aldevel.SearchProvider
{
  /// <summary>
  /// Creates the object list configured at an XPath of the host configuration.
  /// </summary>
  internal interface IRemoteListFactory
  {
    ObjectList GetObject(string p_XPath);
  }
}
