/*
 * A Sitecore combobox that rebuilds its options from an array, always putting a blank option
 * first, and keeps an item ID and language in view state.
 */
using Aldevel.Framework.CNL;
using Sitecore.Web.UI.HtmlControls;
using System;

namespace Aldevel.UI.Controls
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class DropDownList : Combobox
    {
        private const string EMPTY_VALUE_ID = "empty";

        public string EmptyValueHeader { get; set; }
        /// <summary>
        /// Kept in view state, so the values survive between requests instead of living only in a
        /// field.
        /// </summary>
        public string ItemID { get { return GetViewStateString("ItemID"); } set { SetViewStateString("ItemID", value); } }
        public string ItemLanguage { get { return GetViewStateString("ItemLanguage"); } set { SetViewStateString("ItemLanguage", value); } }

        public DropDownList()
        {
            Class = "scContentControl";
            EmptyValueHeader = "";
        }

        /// <summary>
        /// A null array is ignored and the current options stay. Otherwise the list is cleared and
        /// the blank option is added ahead of the given items.
        /// </summary>
        public void SetItems(ListItem[] p_Items)
        {
            if(p_Items != null)
            {
                ClearItems();
                Controls.Add(new ListItem { ID = GetID(EMPTY_VALUE_ID), Header = EmptyValueHeader });
                foreach (var item in p_Items)
                {
                    Controls.Add(item);
                    // Items without an ID get one made from their Value, so an item with Value "x"
                    // gets GetID("x").
                    if (string.IsNullOrEmpty(item.ID))
                    {
                        item.ID = GetID(item.Value);
                    }
                }
            }
        }

        public void ClearItems()
        {
            Controls.Clear();
        }
    }
}
