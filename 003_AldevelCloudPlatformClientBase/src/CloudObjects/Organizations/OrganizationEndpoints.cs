using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.Organizations
{
	/// <summary>
	/// Represents an organization endpoints.
	/// </summary>
	public class OrganizationEndpoints : AbstractCloudObject
	{
		/// <summary>
		/// Defines the property name for the distributed DNS.
		/// </summary>
		public const string DISTRIBUTED_DNS_PARAMETER_NAME = "distributedDns";

		/// <summary>
		/// Defines the property name for the administration DNS.
		/// </summary>
		public const string ADMIN_DNS_PARAMETER_NAME = "adminDns";

		/// <summary>
		/// Defines the property name for the analytics DNS.
		/// </summary>
		public const string ANALYTICS_DNS_PARAMETER_NAME = "analyticsDns";

		/// <summary>
		/// Gets the distributed DNS.
		/// </summary>
		public string DistributedDns
		{
			// When the store has no entry, the default is an empty string, not null. Callers test
			// for emptiness rather than for null.
			get { return GetProperty(DISTRIBUTED_DNS_PARAMETER_NAME, ""); }
			set { SetProperty(DISTRIBUTED_DNS_PARAMETER_NAME, value); }
		}

		/// <summary>
		/// Gets the administration DNS.
		/// </summary>
		public string AdminDns
		{
			// When the store has no entry, this reads as an empty string.
			get { return GetProperty(ADMIN_DNS_PARAMETER_NAME, ""); }
			set { SetProperty(ADMIN_DNS_PARAMETER_NAME, value); }
		}

		/// <summary>
		/// Gets the analytics DNS.
		/// </summary>
		public string AnalyticsDns
		{
			// When the store has no entry, this reads as an empty string.
			get { return GetProperty(ANALYTICS_DNS_PARAMETER_NAME, ""); }
			set { SetProperty(ANALYTICS_DNS_PARAMETER_NAME, value); }
		}
	}
}
