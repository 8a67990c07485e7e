/*
 * Contract returning rendering items for an item. An out flag reports whether allowed controls
 * were specified.
 */
namespace Aldevel.UI.Components.ExperienceEditor.Helpers
{
    using System.Collections.Generic;

    using Aldevel.Framework.Items;

    public interface IAllowedRenderingsHelper
    {
        IEnumerable<IItem> GetRenderings(IItem p_Item, out bool p_AllowedControlsSpecified);
    }
}
