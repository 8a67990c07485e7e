/*
 * Looks up which renderings a placeholder allows, for wrapped items. A private subclass of the
 * GetAllowedRenderings pipeline processor unwraps the item, calls the base lookup, and wraps each
 * returned Sitecore item back.
 */
using System.Collections.Generic;
using System.Linq;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;

using Sitecore.Data.Items;
using Sitecore.Pipelines.GetPlaceholderRenderings;
using Item = Aldevel.Framework.Items.ItemWrapper;
using IAldevelIItem = Aldevel.Framework.Items.IItem;

namespace Aldevel.UI.Components.ExperienceEditor.Helpers
{
  public class AllowedRenderingsHelper : IAllowedRenderingsHelper
  {
    /// <summary>
    /// One processor instance per helper, reused for every call.
    /// </summary>
    private readonly GetAllowedRenderingsProcessorWrapper m_Wrapper = new GetAllowedRenderingsProcessorWrapper();

    public IEnumerable<IAldevelIItem> GetRenderings(IAldevelIItem p_Item, out bool p_AllowedControlsSpecified)
    {
      Precondition.NotNull(p_Item, () => p_Item);
      return m_Wrapper.GetRenderings(p_Item, out p_AllowedControlsSpecified);
    }

    private class GetAllowedRenderingsProcessorWrapper : GetAllowedRenderings
    {
      public IEnumerable<IAldevelIItem> GetRenderings(IAldevelIItem p_Item, out bool p_AllowedControlsSpecified)
      {
        Precondition.NotNull(p_Item, () => p_Item);
        Precondition.NotNull(p_Item.SitecoreItem, () => p_Item.SitecoreItem);

        // Passing the Sitecore item selects the base-class overload, which also sets the out flag.
        var renderings = GetRenderings(p_Item.SitecoreItem, out p_AllowedControlsSpecified);
        // A null result becomes an empty sequence, so callers never receive null.
        if (renderings == null)
        {
          return Enumerable.Empty<IAldevelIItem>();
        }

        // Deferred projection: items are wrapped only when the result is enumerated.
        return renderings.Select(item => new Item(item));
      }
    }
  }
}
