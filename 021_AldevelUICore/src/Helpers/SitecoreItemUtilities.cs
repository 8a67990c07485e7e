using System;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Sitecore;
using Sitecore.Data.Items;
using Sitecore.Links;
using System.Collections.Generic;
using System.Linq;

namespace Aldevel.UI.Core.Helpers
{
    /// <summary>
    /// Template and item checks based on template IDs and the link database.
    /// </summary>
    public class SitecoreItemUtilities :
        ISitecoreItemUtilities
    {
        /// <summary>
        /// Determines whether the specified template is Aldevel eligible.
        /// </summary>
        /// <param name="p_Template">The template.</param>
        /// <returns>True if the template is Aldevel eligible (e.g. it uses a Aldevel template); otherwise, false.</returns>
        public bool IsTemplateDerivedFromAldevel(ITemplateItem p_Template)
        {
            Precondition.NotNull(p_Template, () => p_Template);

            IEnumerable<string> aldevelTemplatesIds = SitecoreIDs.Templates.AldevelTemplates;
            bool isTemplateDerivedFromAldevel;

            // The template's own ID is checked first, ignoring case, so a template that is itself
            // a Aldevel template counts without looking at its bases.
            if (aldevelTemplatesIds.Any(id => id.Equals(p_Template.ID.ToString(), StringComparison.OrdinalIgnoreCase)))
            {
                isTemplateDerivedFromAldevel = true;
            }
            else
            {
                // Intersect compares case-sensitively, unlike the check above, so base IDs must
                // match the configured strings exactly. Only the bases reported by BaseTemplates
                // are examined.
                isTemplateDerivedFromAldevel = p_Template.BaseTemplates
                                                        .Select(template => template.ID.ToString())
                                                        .Intersect(aldevelTemplatesIds)
                                                        .Any();
            }

            return isTemplateDerivedFromAldevel;
        }

        /// <summary>
        /// Determines whether the specified template is Aldevel eligible.
        /// </summary>
        /// <param name="p_Template">The template.</param>
        /// <param name="p_TemplateId">The template id.</param>
        /// <returns>True if the template is Aldevel eligible (e.g. if its ID matches p_TemplateId or if one of the base templates has that ID); otherwise, false.</returns>
        public bool IsTemplateDerivedFromId(ITemplateItem p_Template, string p_TemplateId)
        {
            bool isTemplateDerivedFromAldevel = true;

            // The ID matches without regard to case. A null p_TemplateId throws here, since no
            // precondition guards it.
            if (!p_TemplateId.Equals(p_Template.ID.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                isTemplateDerivedFromAldevel = p_Template.BaseTemplates
                                                                .Select(template => template.ID.ToString())
                                                                .Any(template => p_TemplateId.Equals(template, StringComparison.OrdinalIgnoreCase));
            }

            return isTemplateDerivedFromAldevel;
        }
        
        /// <summary>
        /// Gets a Sitecore item from its id specifically
        /// </summary>
        /// <param name="p_ItemID">The item id.</param>
        /// <returns>A sitecore item</returns>
        public Item GetSitecoreItem(string p_ItemID)
        {
            // Depends on Context.Database, so the result varies with the request's current
            // database.
            return Context.Database.GetItem(p_ItemID);
        }

        /// <summary>
        /// Determines if the item has multiple back links.
        /// </summary>
        /// <param name="p_LinkDatabase">The link database.</param>
        /// <param name="p_Item">The item.</param>
        /// <returns>True if the item has multiple back links; otherwise, false.</returns>
        public static bool HasMultipleLinks(LinkDatabase p_LinkDatabase, Item p_Item)
        {
            Precondition.NotNull(p_LinkDatabase, () => p_LinkDatabase);
            Precondition.NotNull(p_Item, () => p_Item);

            // One reference is normal, so true only from two referrers up.
            return p_LinkDatabase.GetReferenceCount(p_Item) > 1;
        }
    }
}
