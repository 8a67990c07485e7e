/*
 * Copies an item's publishing flags and dates once at construction.
 */
using Sitecore.Data.Items;
using System;

namespace Aldevel.Framework.Items
{
	public class ItemPublishingWrapper : IItemPublishing
	{
		public bool HideVersion
		{
			get;
			private set;
		}

		public bool NeverPublish
		{
			get;
			private set;
		}

		public DateTime PublishDate
		{
			get;
			private set;
		}

		public DateTime UnpublishDate
		{
			get;
			private set;
		}

		public DateTime ValidFrom
		{
			get;
			private set;
		}

		public DateTime ValidTo
		{
			get;
			private set;
		}

		public ItemPublishingWrapper(ItemPublishing p_Publishing)
		{
			// With a null source the flags stay false and all four dates stay DateTime.MinValue,
			// so missing data looks the same as real minimum dates.
			if (p_Publishing != null)
			{
				this.HideVersion = p_Publishing.HideVersion;
				this.NeverPublish = p_Publishing.NeverPublish;
				this.PublishDate = p_Publishing.PublishDate;
				this.UnpublishDate = p_Publishing.UnpublishDate;
				this.ValidFrom = p_Publishing.ValidFrom;
				this.ValidTo = p_Publishing.ValidTo;
			}
		}
	}
}
