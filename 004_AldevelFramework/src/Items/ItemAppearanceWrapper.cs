/*
 * Copies the appearance settings of a Sitecore item into read-only properties at construction. The
 * values are a snapshot: later edits to the source appearance are not seen, and the wrapper keeps
 * no reference back to it.
 */
using Sitecore.Data;
using Sitecore.Data.Items;

namespace Aldevel.Framework.Items
{
	public class ItemAppearanceWrapper : IItemAppearance
	{
		public string DisplayName
		{
			get;
			private set;
		}

		public bool Hidden
		{
			get;
			private set;
		}

		public string Icon
		{
			get;
			private set;
		}

		public string LongDescription
		{
			get;
			private set;
		}

		public bool ReadOnly
		{
			get;
			private set;
		}

		public string Ribbon
		{
			get;
			private set;
		}

		public string ShortDescription
		{
			get;
			private set;
		}

		public string Skin
		{
			get;
			private set;
		}

		public int Sortorder
		{
			get;
			private set;
		}

		public string Style
		{
			get;
			private set;
		}

		public string Thumbnail
		{
			get;
			private set;
		}

		public ItemAppearanceWrapper(ItemAppearance p_Appearance)
		{
			// A null source is accepted and leaves every property at its default: strings null,
			// Hidden and ReadOnly false, Sortorder 0.
			if (p_Appearance != null)
			{
				this.Hidden = p_Appearance.Hidden;
				this.ReadOnly = p_Appearance.ReadOnly;
				this.LongDescription = p_Appearance.LongDescription;
				this.ShortDescription = p_Appearance.ShortDescription;
				this.DisplayName = p_Appearance.DisplayName;
				this.Icon = p_Appearance.Icon;
				this.Ribbon = p_Appearance.Ribbon;
				this.Skin = p_Appearance.Skin;
				this.Sortorder = p_Appearance.Sortorder;
				this.Style = p_Appearance.Style;
				this.Thumbnail = p_Appearance.Thumbnail;
			}
		}
	}
}
