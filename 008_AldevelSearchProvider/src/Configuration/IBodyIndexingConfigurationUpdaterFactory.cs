/*
 * Declares creating a body indexing updater for one XmlDocument.
 */
using System.Xml;

namespace Aldevel.SearchProvider.Configuration
{
  public interface IBodyIndexingConfigurationUpdaterFactory
  {
    IBodyIndexingConfigurationUpdater Create(XmlDocument p_Config);
  }
}
