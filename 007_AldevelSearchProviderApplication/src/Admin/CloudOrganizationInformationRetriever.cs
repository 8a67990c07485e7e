/*
 * Builds a view model describing the configured cloud organization by combining the organization
 * record fetched from the cloud platform client with the current license information. The public
 * constructor wires in the license manager from LicenseManagerSingleton, while the internal one
 * accepts any license manager; both reject null dependencies.
 */
using Aldevel.CloudPlatformClientBase;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using static Aldevel.SearchProvider.Applications.Admin.DiagnosticPackage.AldevelDiagnosticPageInfo;
using Aldevel.SearchProvider.Licensing;

namespace Aldevel.SearchProvider.Applications.Admin
{
	public class CloudOrganizationInformationRetriever : ICloudOrganizationInformationRetriever
	{
		private readonly ICloudPlatformClient m_CloudPlatformClient;
		private readonly CloudPlatformConfiguration m_CloudPlatformConfiguration;
		private readonly ILicenseManager m_LicenseManager;

		/// <summary>
		/// Takes the license manager from LicenseManagerSingleton.LicenseManager instead of from
		/// the caller.
		/// </summary>
		public CloudOrganizationInformationRetriever(
			ICloudPlatformClient p_CloudPlatformClient,
			CloudPlatformConfiguration p_CloudPlatformConfiguration )
			: this( p_CloudPlatformClient, p_CloudPlatformConfiguration, LicenseManagerSingleton.LicenseManager )
		{
		}

		// Constructor for testing
		internal CloudOrganizationInformationRetriever( 
			ICloudPlatformClient p_CloudPlatformClient, 
			CloudPlatformConfiguration p_CloudPlatformConfiguration,
			ILicenseManager p_LicenseManager )
		{
			Precondition.NotNull( p_CloudPlatformClient, () => p_CloudPlatformClient );
			Precondition.NotNull( p_CloudPlatformConfiguration, () => p_CloudPlatformConfiguration );
			Precondition.NotNull( p_LicenseManager, () => p_LicenseManager );

			m_CloudPlatformClient = p_CloudPlatformClient;
			m_CloudPlatformConfiguration = p_CloudPlatformConfiguration;
			m_LicenseManager = p_LicenseManager;
		}

		public CloudOrganizationViewModel GetOrganizationInformation()
		{
			// Nothing is cached, so every call queries the client and the license manager again.
			// The organization id used for the lookup is also the id reported in the result; it is
			// not read from the response.
			var _organizationInfo = m_CloudPlatformClient.GetOrganization( m_CloudPlatformConfiguration.OrganizationId );
			License _license = m_LicenseManager.GetLicenseInformation();

			return new CloudOrganizationViewModel()
			{
				CreatedDate = _organizationInfo.CreatedDate.ToUniversalTime(),
				DisplayName = _organizationInfo.DisplayName,
				IsCloudIndexing = _license.IsCloudOnlyLicense,
				IsReadOnly = _organizationInfo.ReadOnly,
				OrganizationId = m_CloudPlatformConfiguration.OrganizationId
			};
		}
	}
}
