    /*
     * Declares loading an XmlDocument from the given path string.
     */
    using System.Xml;

namespace Aldevel.SearchProvider.Configuration
{
  public interface IConfigurationLoader
  {
    XmlDocument Load(string p_Path);
  }
}
