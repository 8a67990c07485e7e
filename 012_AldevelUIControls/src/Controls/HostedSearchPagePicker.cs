/*
 * Fills a drop-down with hosted search pages. On load it asks a platform resources retriever for
 * the page items, copies each item's header and value into a Sheer ListItem, and hands the array
 * to SetItems before the base load runs.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.UI.Controls.Controls.BaseControls;
using Aldevel.UI.Controls.Helpers;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.UI.Controls.Controls
{
    public class HostedSearchPagePicker : DropDownList
    {
        private readonly IPlatformResourcesRetriever m_PlatformResourcesRetriever;

        /// <summary>
        /// The default constructor uses a new PlatformResourcesRetriever, while the internal one
        /// accepts any retriever and checks it with Precondition.NotNull before storing it.
        /// </summary>
        public HostedSearchPagePicker() : this(new PlatformResourcesRetriever())
        {
        }

        internal HostedSearchPagePicker(IPlatformResourcesRetriever p_PlatformResourcesRetriever)
        {
            Precondition.NotNull(p_PlatformResourcesRetriever, () => p_PlatformResourcesRetriever);
            m_PlatformResourcesRetriever = p_PlatformResourcesRetriever;
        }

        protected override void OnLoad(System.EventArgs p_Args)
        {
            IEnumerable<IListItem> listItems = m_PlatformResourcesRetriever.GetHostedSearchPageItems();
            SetItems(listItems.Select(item => new ListItem { Header = item.Header, Value = item.Value }).ToArray(), false);
            base.OnLoad(p_Args);
        }
    }
}
