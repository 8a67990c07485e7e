using System.Collections.Generic;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.Indexes
{
	/// <summary>
	/// Represents the index status for an organization
	/// </summary>
	/// <seealso cref="Aldevel.Framework.Serialization.AbstractCloudObject" />
	public class IndexStatus : AbstractCloudObject
	{
		/// <summary>
		/// The name of the inde statistics property
		/// </summary>
		private const string INDEX_STATISTICS_PROPERTY_NAME = "stats";

		/// <summary>
		/// Gets the index statistics.
		/// </summary>
		/// <value>
		/// The index statistics.
		/// </value>
		public IndexStats IndexStatistics
		{
			// A missing stats entry yields a fresh IndexStats whose counters all read 0, so
			// callers never get null here.
			get { return GetProperty(INDEX_STATISTICS_PROPERTY_NAME, new IndexStats()); }
		}

		public IndexStatus()
		{
		}

		public IndexStatus(Dictionary<string, object> p_Dictionary) : base(p_Dictionary)
		{
		}
	}
}
