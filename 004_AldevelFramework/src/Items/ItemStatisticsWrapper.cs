/*
 * Captures who created and updated an item, when, and its revision, falling back to raw system
 * fields for the two user names.
 */
using Aldevel.Framework.CNL;
using Sitecore.Collections;
using Sitecore.Data.Items;
using System;

namespace Aldevel.Framework.Items
{
	public class ItemStatisticsWrapper : IItemStatistics
	{
		public DateTime Created
		{
			get;
			private set;
		}

		public string CreatedBy
		{
			get;
			private set;
		}

		public string Revision
		{
			get;
			private set;
		}

		public DateTime Updated
		{
			get;
			private set;
		}

		public string UpdatedBy
		{
			get;
			private set;
		}

		public ItemStatisticsWrapper(ItemStatistics p_Statistics, FieldCollection p_Fields)
		{
			if (p_Statistics != null)
			{
				this.Created = p_Statistics.Created;
				this.CreatedBy = p_Statistics.CreatedBy;
				this.Revision = p_Statistics.Revision;
				this.Updated = p_Statistics.Updated;
				this.UpdatedBy = p_Statistics.UpdatedBy;
			}
			if (p_Fields != null)
			{
				// The fallback runs for null or empty names, including when no statistics were
				// passed. For example, an empty CreatedBy is replaced by the "__created by" field
				// value, while a non-empty one is kept.
				if (string.IsNullOrEmpty(this.CreatedBy))
				{
					this.CreatedBy = p_Fields["__created by"].Value;
				}
				if (string.IsNullOrEmpty(this.UpdatedBy))
				{
					this.UpdatedBy = p_Fields["__updated by"].Value;
				}
			}
		}
	}
}
