using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.Indexes
{
	/// <summary>
	/// Represents index statistics for a organization
	/// </summary>
	public class IndexStats : AbstractCloudObject
	{
		/// <summary>
		/// The name of the document count property
		/// </summary>
		private const string DOCUMENT_COUNT_PROPERTY_NAME = "documentCount";

		/// <summary>
		/// The name of the number of queries property
		/// </summary>
		private const string NUMBER_OF_QUERIES_PROPERTY_NAME = "numberOfQueries";

		/// <summary>
		/// The name of the source statistics property
		/// </summary>
		private const string SOURCE_STATISTICS_PROPERTY_NAME = "sourceStatistics";

		/// <summary>
		/// Gets the document count.
		/// </summary>
		/// <value>
		/// The document count.
		/// </value>
		public long DocumentCount
		{
			// A missing documentCount reads as 0 rather than failing, so 0 can mean either an
			// empty index or a response without the field.
			get { return GetProperty(DOCUMENT_COUNT_PROPERTY_NAME, 0); }
		}

		/// <summary>
		/// Gets the number of queries.
		/// </summary>
		/// <value>
		/// The number of queries.
		/// </value>
		public long NumberOfQueries
		{
			// A missing numberOfQueries reads as 0, the same as an index that has served no
			// queries.
			get { return GetProperty(NUMBER_OF_QUERIES_PROPERTY_NAME, 0); }
		}

		/// <summary>
		/// Gets the number of sources.
		/// </summary>
		/// <value>
		/// The number of sources.
		/// </value>
		public int NumberOfSources
		{
			// Only the number of source statistics entries is used; their contents are not read. A
			// missing list counts as 0 sources.
			get { return GetProperty<IEnumerable<object>>(SOURCE_STATISTICS_PROPERTY_NAME, Enumerable.Empty<string>()).Count(); }
		}

		public IndexStats()
		{
		}

		public IndexStats(Dictionary<string, object> p_Dictionary) : base(p_Dictionary)
		{
		}
	}
}
