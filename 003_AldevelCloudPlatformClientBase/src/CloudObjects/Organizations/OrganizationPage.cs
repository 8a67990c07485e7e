using System.Collections.Generic;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.Organizations
{
	/// <summary>
	/// Represents an Organization Page which contains available Aldevel Cloud organizations.
	/// </summary>
	// ReSharper disable once InconsistentNaming
	public class OrganizationPage : AbstractCloudObject
	{
		/// <summary>
		/// Defines the property name for the items.
		/// </summary>
		public const string ITEMS_PROPERTY_NAME = "items";

		/// <summary>
		/// Defines the property name for the entries total.
		/// </summary>
		public const string TOTAL_ENTRIES_PROPERTY_NAME = "totalEntries";

		/// <summary>
		/// Defines the property name for the pages total.
		/// </summary>
		public const string TOTAL_PAGES_PROPERTY_NAME = "totalPage";

		/// <summary>
		/// As enumeration of the available organizations.
		/// </summary>
		public IEnumerable<OrganizationInfo> Items
		{
			// The cast makes the generic type IEnumerable of OrganizationInfo so that it matches
			// the property. A new empty list is built as the default on each read, so a page
			// without items enumerates as empty instead of null.
			get { return GetProperty(ITEMS_PROPERTY_NAME, (IEnumerable<OrganizationInfo>) new List<OrganizationInfo>()); }
			set { SetProperty(ITEMS_PROPERTY_NAME, value); }
		}

		/// <summary>
		/// The total number of organization.
		/// </summary>
		public int TotalEntries
		{
			// When the store has no entry, this reads as zero. Zero cannot be told apart from an
			// empty result.
			get { return GetProperty(TOTAL_ENTRIES_PROPERTY_NAME, 0); }
			set { SetProperty(TOTAL_ENTRIES_PROPERTY_NAME, value); }
		}

		/// <summary>
		/// Gets the total number pages.
		/// </summary>
		public int TotalPages
		{
			// The key is "totalPage" in the singular, unlike the property name. When the store has
			// no entry, this reads as zero.
			get { return GetProperty(TOTAL_PAGES_PROPERTY_NAME, 0); }
			set { SetProperty(TOTAL_PAGES_PROPERTY_NAME, value); }
		}

		/// <summary>
		/// Instantiates a new when using JSON.
		/// </summary>
		public OrganizationPage()
		{
		}

		/// <summary>
		/// Instantiates a new when using the Sitecore serializer.
		/// </summary>
		public OrganizationPage(Dictionary<string, object> p_Dictionary)
			: base(p_Dictionary)
		{
		}
	}
}
