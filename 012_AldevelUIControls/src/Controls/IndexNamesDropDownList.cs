/*
 * Builds a drop-down of content search index names: a fixed first entry followed by one entry per
 * index known to the content search manager. Both dependencies come from
 * StaticControlsServiceFetcher unless they are passed to the second constructor.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.ContentSearch;
using Aldevel.UI.Controls.Controls.BaseControls;
using Aldevel.UI.Controls.Dependencies;
using Aldevel.UI.Core.Strings;
using Sitecore.ContentSearch.Utilities;
using Sitecore.Web.UI.HtmlControls;
using System.Collections.Generic;

namespace Aldevel.UI.Controls.Controls
{
    public class IndexNamesDropDownList : DropDownList
    {
        private readonly IContentSearchManager m_ContentSearchManager;
        private readonly ILocalizedStringFetcher m_LocalizedStringFetcher;

        public IndexNamesDropDownList() : this(StaticControlsServiceFetcher.GetService<IContentSearchManager>(), StaticControlsServiceFetcher.GetService<ILocalizedStringFetcher>())
        {
        }

        public IndexNamesDropDownList(IContentSearchManager p_ContentSearchManager, ILocalizedStringFetcher p_LocalizedStringFetcher)
        {
            Precondition.NotNull(p_ContentSearchManager, () => p_ContentSearchManager);
            Precondition.NotNull(p_LocalizedStringFetcher, () => p_LocalizedStringFetcher);
            m_ContentSearchManager = p_ContentSearchManager;
            m_LocalizedStringFetcher = p_LocalizedStringFetcher;
        }

        protected override void OnLoad(System.EventArgs p_Args)
        {
            // Only the header of this first entry goes through the localized string fetcher; its
            // value stays the fixed English text, so the stored value is the same whatever the
            // fetcher returns.
            List<ListItem> listItems = new List<ListItem>
            {
                new ListItem{ Header = m_LocalizedStringFetcher["Automatically detected"], Value = "Automatically detected"}
            };

            // Header and value are both the index name; with two indexes named a and b the list
            // holds three entries, the fixed one first.
            m_ContentSearchManager.Indexes.ForEach(index => listItems.Add(new ListItem { Header = index.Name, Value = index.Name }));

            SetItems(listItems.ToArray(), true);
            base.OnLoad(p_Args);
        }
    }
}
