/*
 * Provides helpers for deciding whether an item belongs in a search index. IsInAnyPath tests
 * whether an item's full path starts, ignoring case, with any of the given paths.
 * IsItemTemplateExcluded checks the item's template against the document builder options, using an
 * include list or an exclude list. ConvertTemplateIds turns the configured template strings into
 * ID values so they can be compared with the item's template ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Sitecore.ContentSearch;
using Sitecore.Data;

namespace Aldevel.Framework.Utils
{
    public static class ItemUtilities
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static bool IsInAnyPath(this Items.IItem p_Item, IEnumerable<string> p_Paths)
        {
            Precondition.NotNull(p_Item, () => p_Item);
            Precondition.NotNull(p_Paths, () => p_Paths);

            // An empty path list gives false.
            return p_Paths.Any(path => p_Item.Paths.FullPath.StartsWithIgnoreCase(path));
        }

        public static bool IsItemTemplateExcluded(Items.IItem p_Item, IDocumentBuilderOptions p_DocumentBuilderOptions)
        {
            ID itemTemplateId = new ID(p_Item.TemplateID);

            // Starts excluded only when a list is configured, so nothing is excluded otherwise.
            bool isExcluded = p_DocumentBuilderOptions.HasIncludedTemplates || p_DocumentBuilderOptions.HasExcludedTemplates;

            // When both lists are configured, only the included list is consulted. For example, a
            // template listed in both the included and excluded lists is not excluded.
            if (p_DocumentBuilderOptions.HasIncludedTemplates)
            {
                if (ConvertTemplateIds(p_DocumentBuilderOptions.IncludedTemplates).Contains(itemTemplateId))
                {
                    isExcluded = false;
                }
                else
                {
                    s_Logger.Debug("Item '{0}' template ID '{1}' is not part of the included templates.", p_Item.ID, p_Item.TemplateID);
                }
            }
            else if (p_DocumentBuilderOptions.HasExcludedTemplates)
            {
                // Reached only with no included list. Here any template absent from the excluded
                // list is kept.
                if (!ConvertTemplateIds(p_DocumentBuilderOptions.ExcludedTemplates).Contains(itemTemplateId))
                {
                    isExcluded = false;
                }
                else
                {
                    s_Logger.Debug("Item '{0}' template ID '{1}' is part of the excluded templates.", p_Item.ID, p_Item.TemplateID);
                }
            }

            return isExcluded;
        }

        private static IEnumerable<ID> ConvertTemplateIds(IEnumerable<string> p_TemplateIds)
        {
            // The projection is lazy, so the configured strings are converted again on each call's
            // Contains.
            return p_TemplateIds.Select(value => new ID(value));
        }
    }
}
