using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;

namespace Aldevel.UI.Core.Helpers
{
  /// <summary>
  /// Item mapper.
  /// </summary>
  public class ItemHelper : IItemHelper
  {
    private readonly IRenderingItem m_RenderingItem;
    private readonly ISitecoreHelper m_SitecoreHelper;

    /// <summary>
    /// Initializes a new instance of the <see cref="ItemHelper"/> class.
    /// </summary>
    public ItemHelper() : this(new SitecoreHelper(), new RenderingItemWrapper()) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="ItemHelper"/> class.
    /// </summary>
    /// <param name="p_SitecoreHelper">The sitecore helper.</param>
    /// <param name="p_RenderingItem">The rendering item.</param>
    public ItemHelper(ISitecoreHelper p_SitecoreHelper, IRenderingItem p_RenderingItem)
    {
      Precondition.NotNull(p_SitecoreHelper, () => p_SitecoreHelper);
      Precondition.NotNull(p_RenderingItem, () => p_RenderingItem);

      this.m_SitecoreHelper = p_SitecoreHelper;
      this.m_RenderingItem = p_RenderingItem;
    }

    /// <summary>
    /// Gets the standard values item.
    /// </summary>
    /// <param name="p_ItemId">The item id.</param>
    /// <returns>The standard values item.</returns>
    public IItem GetStandardValuesItem(string p_ItemId)
    {
      // The item is read from the context database; the lookup of its standard values through the
      // parameters template is left to the rendering item wrapper.
      Precondition.NotEmpty(p_ItemId, () => p_ItemId);

      IItem item = this.m_SitecoreHelper.GetDatabase().GetItem(p_ItemId);

      return this.m_RenderingItem.GetStandardValuesItemFromParametersTemplate(item);
    }
  }
}
