    /*
     * Declares creating a permissions indexing updater for one XmlDocument.
     */
    using System.Xml;

namespace Aldevel.SearchProvider.Configuration
{
  public interface IIndexPermissionsConfigurationUpdaterFactory
  {
    IIndexPermissionsConfigurationUpdater Create(XmlDocument p_Config);
  }
}
