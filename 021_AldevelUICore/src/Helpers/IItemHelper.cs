using Aldevel.Framework.Items;

namespace Aldevel.UI.Core.Helpers
{
    /// <summary>
    /// Contains method that deals with specific ways Aldevel items must be handled.
    /// The methods of this interface are based on sitecore specific items and set aside the specificities in a specific way.
    /// </summary>
    public interface IItemHelper
    {
        /// <summary>
        /// Returns the "Standard values" item as defined in sitecore.
        /// </summary>
        /// <param name="p_ItemId">The id of the item to wrap in a Standard value version of this item wrapper.</param>
        /// <returns>The Standard values wrapped item.</returns>
        IItem GetStandardValuesItem(string p_ItemId);
    }
}
