/*
 * Fills a drop-down list with the names of the content search indexes when the control loads. The
 * first entry is a localized "Automatically detected" option, followed by one entry per index. The
 * default constructor supplies the search manager and string fetcher, and the second constructor
 * accepts replacements for both.
 */
using System;
using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.ContentSearch;
using Sitecore.Configuration;

using ListItem = Sitecore.Web.UI.HtmlControls.ListItem;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Utilities;

namespace Aldevel.UI.Controls
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class IndexNamesDropDownList : DropDownList
    {
        private readonly IContentSearchManager m_ContentSearchManager;
        private readonly ILocalizedStringFetcher m_LocalizedStringFetcher;

        public IndexNamesDropDownList()
            : this(new ContentSearchManagerWrapper(), new SitecoreLocalizedStringFetcher())
        {

        }

        /// <summary>
        /// Both dependencies are required, and the precondition checks reject null before either is
        /// stored.
        /// </summary>
        public IndexNamesDropDownList(IContentSearchManager p_ContentSearchManager, ILocalizedStringFetcher p_LocalizedStringFetcher)
        {
            Precondition.NotNull(p_ContentSearchManager, () => p_ContentSearchManager);
            Precondition.NotNull(p_LocalizedStringFetcher, () => p_LocalizedStringFetcher);

            m_ContentSearchManager = p_ContentSearchManager;
            m_LocalizedStringFetcher = p_LocalizedStringFetcher;
        }

        protected override void OnLoad(EventArgs p_Args)
        {
            // The header is localized, but the value stays as the fixed English text, so a stored
            // selection does not depend on the editor's UI language.
            var listItems = new List<ListItem>
            {
                new ListItem
                {
                    Header = m_LocalizedStringFetcher["Automatically detected"],
                    Value = "Automatically detected"
                }
            };

            // Index entries follow the enumeration order of Indexes, and each uses the index name
            // as both header and value.
            m_ContentSearchManager.Indexes.ForEach(index =>
            {
                listItems.Add(new ListItem
                {
                    Header = index.Name,
                    Value = index.Name
                });
            });

            // The items are set before base.OnLoad runs, so the list is already filled when the
            // base load logic executes.
            SetItems(listItems.ToArray());
            base.OnLoad(p_Args);
        }
    }
}
