using Sitecore.Configuration;

namespace Aldevel.SearchProvider
{
  /// <summary>
  /// Creates the object list configured at an XPath; null when nothing, or no list, is configured there.
  /// </summary>
  internal class RemoteListFactory : IRemoteListFactory
  {
    public ObjectList GetObject(string p_XPath)
    {
      return Factory.CreateObject(p_XPath, false) as ObjectList;
    }
  }
}
