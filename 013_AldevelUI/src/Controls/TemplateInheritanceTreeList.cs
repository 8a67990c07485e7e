/*
 * A Sitecore TreeList field that, on load, extends its Source query string with the names of a
 * chosen template and of every template reached through items that refer to it. OnLoad parses
 * Source and loads the template named by the templateitem parameter from the current database. It
 * collects names by a recursive referrer walk that shares one visited-name set, merges them into
 * the includetemplatesforselection list, and rebuilds Source before the base TreeList loads.
 */
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Templates;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Documents;
using Sitecore.Shell.Applications.ContentEditor;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aldevel.UI.Controls
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public partial class TemplateInheritanceTreeList : TreeList
    {
        private const string TEMPLATE_ITEM_PARAMETER_NAME = "templateitem";
        private const string TREE_LIST_INCLUDE_TEMPLATE_FOR_SELECTION_PARAMETER_NAME = "includetemplatesforselection";

        private readonly ISitecoreContext m_SitecoreContext;
        private readonly IReferrerItemsFetcher m_ReferrerItemsFetcher;
        private readonly IWebUtil m_WebUtil;
        private readonly ITemplateManager m_TemplateManager;

        public TemplateInheritanceTreeList() : base()
        {
            m_ReferrerItemsFetcher = new ReferrerItemsFetcher(new LinkDatabaseWrapper());
            m_SitecoreContext = new SitecoreContextWrapper();
            m_WebUtil = new WebUtilWrapper();
            m_TemplateManager = new TemplateManagerWrapper();
        }

        protected override void OnLoad(EventArgs p_Args)
        {
            if (!string.IsNullOrEmpty(Source))
            {
                var parameters = m_WebUtil.ParseUrlParameters(Source);
                string templateItemId;
                // When the key is absent, TryGetValue leaves the id null, so Source is not
                // rewritten.
                parameters.TryGetValue(TEMPLATE_ITEM_PARAMETER_NAME, out templateItemId);
                if (!string.IsNullOrEmpty(templateItemId))
                {
                    var templateItem = m_SitecoreContext.GetCurrentDatabase().GetItem(templateItemId);
                    var templateNames = FetchAllTemplateItemsForIndexable(new IndexableWrapper(templateItem.ToIndexable())).Select(item => item.Name);
                    if (parameters.ContainsKey(TREE_LIST_INCLUDE_TEMPLATE_FOR_SELECTION_PARAMETER_NAME))
                    {
                        // Union keeps the existing entries first and drops repeats, so "A,B"
                        // joined with the names B and C gives "A,B,C".
                        var templates = parameters[TREE_LIST_INCLUDE_TEMPLATE_FOR_SELECTION_PARAMETER_NAME].Split(',').Union(templateNames);
                        parameters[TREE_LIST_INCLUDE_TEMPLATE_FOR_SELECTION_PARAMETER_NAME] = string.Join(",", templates);
                    }
                    else 
                    {
                        parameters.Add(TREE_LIST_INCLUDE_TEMPLATE_FOR_SELECTION_PARAMETER_NAME, string.Join(",", templateNames));
                    }

                    // This must happen before base.OnLoad so that the base control reads the
                    // extended Source.
                    Source = m_WebUtil.BuildQueryString(parameters, false);
                }
            }
            
            base.OnLoad(p_Args);
        }

        private IEnumerable<IItem> FetchAllTemplateItemsForIndexable(IIndexableWrapper p_Indexable)
        {
            return FetchAllTemplateItemsForIndexable(p_Indexable, new HashSet<string>());
        }

        /// <summary>
        /// The template and, through the items that refer to it, every template built on it; each
        /// name is walked once.
        /// </summary>
        private IEnumerable<IItem> FetchAllTemplateItemsForIndexable(IIndexableWrapper p_Indexable, HashSet<string> p_VisitedNames)
        {
            var items = new List<IItem>();
            // HashSet.Add returns false for a name already seen, which stops cycles and repeats.
            // Because the check is by name, a second template with the same name is skipped. A
            // non-template item ends its branch, and its referrers are not walked.
            if (m_TemplateManager.IsTemplate(p_Indexable.Item) && p_VisitedNames.Add(p_Indexable.Item.Name))
            {
                items.Add(p_Indexable.Item);
                foreach (var referrer in m_ReferrerItemsFetcher.FetchReferrerItems(p_Indexable))
                {
                    AddElementsToList(items, FetchAllTemplateItemsForIndexable(referrer, p_VisitedNames));
                }
            }
            return items;
        }

        /// <summary>
        /// Appends in place and returns the same list, so callers may ignore the result.
        /// </summary>
        private List<T> AddElementsToList<T>(List<T> p_List, IEnumerable<T> p_Enumerable)
        {
            p_List.AddRange(p_Enumerable);
            return p_List;
        }
    }
}
