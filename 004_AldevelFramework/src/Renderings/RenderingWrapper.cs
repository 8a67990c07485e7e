/*
 * Adapts a Sitecore MVC Rendering to IRenderingWithUniqueId, capturing its item, parameters,
 * properties, data source and two ID strings in the constructor. When the rendering has no item,
 * the data source string is resolved through the registered MVC ItemLocator inside a security
 * disabler, so the lookup does not depend on the current user's access rights.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Security;

using Sitecore.Mvc.Configuration;
using Sitecore.Mvc.Data;
using Sitecore.Mvc.Presentation;

namespace Aldevel.Framework.Renderings
{
  public class RenderingWrapper : IRenderingWithUniqueId
  {
    /// <summary>
    /// Static, so one factory serves every RenderingWrapper instance.
    /// </summary>
    static private readonly ISecurityDisablerFactory s_SecurityDisablerFactory = new SecurityDisablerFactory();

    public string RenderingItemUniqueId { get; private set; }

    public string RenderingUniqueId { get; private set; }

    public IItem Item { get; private set; }

    public IItem DataSourceItem { get; set; }

    public IRenderingParameters Parameters { get; private set; }

    public IRenderingProperties Properties { get; private set; }

    public string DataSource { get; set; }

    public RenderingWrapper(Rendering p_Rendering)
    {
      Precondition.NotNull(p_Rendering, () => p_Rendering);

      Item = p_Rendering.Item == null ? GetDataSourceItem(p_Rendering.DataSource) : new ItemWrapper(p_Rendering.Item);
      // Starts out equal to Item. DataSourceItem and DataSource have public setters, so callers
      // can change them later without affecting Item.
      DataSourceItem = Item;
      Parameters = new RenderingParametersWrapper(p_Rendering.Parameters);
      Properties = new RenderingPropertiesWrapper(p_Rendering.Properties);
      DataSource = p_Rendering.DataSource;
      // Format N gives 32 hex digits without hyphens, and the leading underscore makes the ID
      // start with a non-digit.
      RenderingUniqueId = "_" + p_Rendering.Id.ToString("N");
      RenderingItemUniqueId = p_Rendering.UniqueId.ToString("N");
    }

    private IItem GetDataSourceItem(string p_DataSource)
    {
      var _ItemLocator = MvcSettings.GetRegisteredObject<ItemLocator>();

      using (s_SecurityDisablerFactory.CreateSecurityDisabler())
      {
        var _DataSourceItem = _ItemLocator.GetItem(p_DataSource);
        // Returns null when the locator finds nothing, so both Item and DataSourceItem can end up
        // null.
        return _DataSourceItem != null ? new ItemWrapper(_DataSourceItem) : null;
      }
    }
  }
}
