using System.Web.UI;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.ServiceLocator;

namespace Aldevel.Framework.UI
{
  /// <summary>
  /// The reverse step: makes datasource paths relative to the item.
  /// </summary>
  public interface ILayoutDataSourcesReplacer
  {
    // Transform the datasource path of each rendering in a layout xml content so that
    // each datasource path is relative to the item itself.
    string GetNewLayoutXmlWithRelativeDatasources(string p_ValidLayoutFieldXml, IDatabaseWrapper p_Database, string p_CurrentItemPath);
  }
}
