/*
 * Adapts a Sitecore Sublayout control to IRendering. The constructor resolves the data source path
 * against the sublayout's database, falls back to the context item when no data source is set or
 * found, parses the URL-style parameter string, and uses the control ID as the unique ID.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;

using Sitecore.Web;
using Sitecore.Web.UI.WebControls;

namespace Aldevel.Framework.Renderings
{
  public class SublayoutWrapper : IRendering
  {
    /// <summary>
    /// When working with Sublayouts, the concept of Rendering Unique ID does not exist. By default, we will use the "ID" of the sublayout.
    /// </summary>
    public string RenderingUniqueId { get; private set; }
    public IItem Item { get; private set; }
    public IItem DataSourceItem { get; set; }
    public IRenderingParameters Parameters { get; private set; }
    public string DataSource { get; set; }

    public SublayoutWrapper(Sublayout p_Sublayout)
    {
      Precondition.NotNull(p_Sublayout, () => p_Sublayout);

      // A data source that is only whitespace is skipped. A path that matches no item leaves
      // DataSourceItem null.
      if (!string.IsNullOrWhiteSpace(p_Sublayout.DataSource))
      {
        var _DataSourceItem = p_Sublayout.GetDatabase().GetItem(p_Sublayout.DataSource);
        DataSourceItem = _DataSourceItem != null ? new ItemWrapper(_DataSourceItem) : null;
      }

      // With DataSource empty, DataSourceItem stays null and Item becomes the context item. With a
      // valid path, both refer to the same wrapper.
      Item = DataSourceItem ?? new ItemWrapper(p_Sublayout.GetContextItem());
      Parameters = GetParameters(p_Sublayout);
      DataSource = p_Sublayout.DataSource;
      RenderingUniqueId = p_Sublayout.ID;
    }

    private IRenderingParameters GetParameters(Sublayout p_Sublayout)
    {
      // Parsed once here, so later changes to the sublayout's Parameters string are not seen.
      return new SublayoutParametersWrapper(WebUtil.ParseUrlParameters(p_Sublayout.Parameters));
    }
  }
}
