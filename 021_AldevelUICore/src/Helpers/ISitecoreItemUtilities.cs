using Aldevel.Framework.Items;
using Sitecore.Data.Items;

namespace Aldevel.UI.Core.Helpers
{
    /// <summary>
    /// Helper for sitecore item operations that return IItem instances.
    /// </summary>
    public interface ISitecoreItemUtilities
    {
        /// <summary>
        /// Determines whether the specified <paramref name="p_Template"/> is derived from aldevel.
        /// </summary>
        /// <param name="p_Template">The template.</param>
        /// <returns><c>true</c> if the specified <paramref name="p_Template"/> is derived from aldevel; otherwise, <c>false</c>.</returns>
        bool IsTemplateDerivedFromAldevel(ITemplateItem p_Template);

        /// <summary>
        /// Determines whether [is template derived from identifier] [the specified template identifier].
        /// </summary>
        /// <param name="p_Template">The p_Template.</param>
        /// <param name="p_TemplateId">The p_Template identifier.</param>
        /// <returns><c>true</c> if [is template derived from identifier] [the specified template identifier]; otherwise, <c>false</c>.</returns>
        bool IsTemplateDerivedFromId(ITemplateItem p_Template, string p_TemplateId);

        /// <summary>
        /// Get the sitecore item object for the given sitecore item ID.
        /// This is to avoid having to use the Factory class in the Aldevel.cfsc.Mvc.Services layer to get item by ID.
        /// </summary>
        /// <param name="p_ItemID"> Item GUID.</param>
        /// <returns> The item object.</returns>
        Item GetSitecoreItem(string p_ItemID);
    }
}
