/*
 * Copies an item's help link, text and tool tip once. A null source leaves all three null rather
 * than throwing.
 */
using Sitecore.Data.Items;

namespace Aldevel.Framework.Items
{
	public class ItemHelpWrapper : IItemHelp
	{
		public string Link
		{
			get;
			private set;
		}

		public string Text
		{
			get;
			private set;
		}

		public string ToolTip
		{
			get;
			private set;
		}

		public ItemHelpWrapper(ItemHelp p_Help)
		{
			if (p_Help != null)
			{
				this.Link = p_Help.Link;
				this.Text = p_Help.Text;
				this.ToolTip = p_Help.ToolTip;
			}
		}
	}
}
