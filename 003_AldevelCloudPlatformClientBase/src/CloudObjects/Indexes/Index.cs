using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.Indexes
{
	/// <summary>
	/// Cloud object representing an index.
	/// </summary>
	public class Index : AbstractCloudObject
	{
		/// <summary>
		/// The key is private, so the status can only be reached through the read-only property
		/// below.
		/// </summary>
		private const string INDEX_STATUS_PROPERTY_NAME = "status";

		/// <summary>
		/// Gets the index status.
		/// </summary>
		public IndexStatus IndexStatus => GetProperty(INDEX_STATUS_PROPERTY_NAME, new IndexStatus());
	}
}
