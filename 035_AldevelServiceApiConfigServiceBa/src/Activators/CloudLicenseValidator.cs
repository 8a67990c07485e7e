/*
 * Checks an organization's settings against its license from the cloud platform before activation.
 * Validate rejects a missing API key or organization ID before any client is built. It then builds
 * a platform client from the settings, filling in defaults, and fetches the license. It rejects
 * on-premises organizations, and permission indexing when the license does not allow it. Failures
 * surface as exceptions that the activation validator maps to error codes.
 */
using System.Reflection;
using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClientBase.CloudObjects;
using Aldevel.CloudPlatformClientBase.Communication;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Connection;
using Aldevel.Framework.Log;
using Aldevel.Framework.Security;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.DocumentOptions;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.Organization;

namespace Aldevel.Service.Api.ConfigServiceBase.Activators
{
    internal class CloudLicenseValidator : ICloudLicenseValidator
    {
        private readonly ICloudPlatformClientFactory m_CloudPlatformClientFactory;

        private readonly IAldevelSettings m_AldevelSettings;

        private readonly IConfigurationValueEncrypter m_Encrypter;

        private readonly ICriticalExceptionHandler m_CriticalExceptionHandler;

        internal CloudLicenseValidator(ICloudPlatformClientFactory p_CloudPlatformClientFactory, IAldevelSettings p_AldevelSettings, IConfigurationValueEncrypter p_Encrypter, ICriticalExceptionHandler p_CriticalExceptionHandler)
        {
            Precondition.NotNull(p_CloudPlatformClientFactory, () => p_CloudPlatformClientFactory);
            Precondition.NotNull(p_AldevelSettings, () => p_AldevelSettings);
            Precondition.NotNull(p_Encrypter, () => p_Encrypter);
            Precondition.NotNull(p_CriticalExceptionHandler, () => p_CriticalExceptionHandler);

            m_CloudPlatformClientFactory = p_CloudPlatformClientFactory;
            m_AldevelSettings = p_AldevelSettings;
            m_Encrypter = p_Encrypter;
            m_CriticalExceptionHandler = p_CriticalExceptionHandler;
        }

        public void Validate(OrganizationConfigurationValues p_OrgConfigValues, DocumentOptionsConfigurationValues p_DocumentOptionsConfigValues)
        {
            // Either value null or empty stops here, before a client is built or the platform is
            // called.
            if (string.IsNullOrEmpty(p_OrgConfigValues.ApiKey) || string.IsNullOrEmpty(p_OrgConfigValues.OrganizationId))
            {
                throw new OrganizationNotConfiguredException("The organization ID and the API key must be set.");
            }

            ICloudPlatformClient cloudPlatformClient = m_CloudPlatformClientFactory.GetCloudPlatformClient(MapValuesToCloudPlatformConfiguration(p_OrgConfigValues));

            // The critical exception handler's delay is reset just before the license request is
            // made.
            m_CriticalExceptionHandler.ResetDelay();

            LicenseInfo license = cloudPlatformClient.GetLicense(p_OrgConfigValues.OrganizationId);

            if (license.IsOnPremises)
            {
                throw new InvalidOrganizationTypeException("The configured organization is an on-premises organization. You must configure an organization with a Cloud license.");
            }

            // IndexPermissions is nullable; comparing with true treats null like false, so an
            // unset option never triggers this check. A security provider limit of 1 or less
            // denies it: a limit of 1 throws, a limit of 2 passes.
            if (true == p_DocumentOptionsConfigValues.IndexPermissions && license.Properties.ContentLimits.NumberOfSecurityProvidersLimit <= 1)
            {
                throw new SecurityProviderCreationDeniedException("Your license doesn't include Sitecore permission indexing.");
            }
        }

        /// <summary>
        /// The search API key falls back to the API key, and each endpoint falls back to the
        /// matching cloud setting when blank. Example: an empty PlatformEndpointUrl yields the
        /// settings' CloudPlatformEndpointUri.
        /// </summary>
        private CloudPlatformConfiguration MapValuesToCloudPlatformConfiguration(OrganizationConfigurationValues p_Values)
        {
            return new CloudPlatformConfiguration(this.m_Encrypter)
            {
                ApiKey = p_Values.ApiKey,
                OrganizationId = p_Values.OrganizationId,
                SearchApiKey = !string.IsNullOrEmpty(p_Values.SearchApiKey) ? p_Values.SearchApiKey : p_Values.ApiKey,
                CloudPlatformUri = !string.IsNullOrEmpty(p_Values.PlatformEndpointUrl) ? p_Values.PlatformEndpointUrl : m_AldevelSettings.CloudPlatformEndpointUri,
                IndexingEndpointUri = !string.IsNullOrEmpty(p_Values.IndexingEndpointUrl) ? p_Values.IndexingEndpointUrl : m_AldevelSettings.CloudIndexingEndpointUri
            };
        }

        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
