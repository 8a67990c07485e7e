/*
 * Serves the admin endpoints for organization status, resume, license sync and license details,
 * either through a cloud platform client built from the default index configuration or through the
 * license manager. Nothing is cached between calls: each call reads the configuration again and
 * asks the factory for a client. For status and resume, CriticalException and HttpClientException
 * become 400 responses, while both license operations turn any exception into a 500. The resume
 * path also resets the critical exception handler's delay.
 */
using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClientBase.CloudObjects;
using Aldevel.CloudPlatformClientBase.Communication;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Connection;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils.Rest;
using Aldevel.SearchProvider.Licensing;
using Aldevel.SearchProvider.Licensing.Exceptions;
using Aldevel.Service.Api.ConfigServiceBase.Fetchers.Models;
using Aldevel.Service.Api.Framework.Exceptions;
using System;
using System.Net;

namespace Aldevel.Service.Api.ConfigServiceBase.Services
{
    /// <summary>
    /// Admin-side access to the account's status, resume and license. Client and license failures
    /// come back as AldevelApiException, carrying an HTTP status and an error code.
    /// </summary>
    internal class CurrentOrganizationServices : ICurrentOrganizationServices
    {
        /// <summary>
        /// Sent in place of the CriticalException's own text whenever a status or resume call hits
        /// one.
        /// </summary>
        private const string INVALID_ACCESS_TOKEN_ERROR_MESSAGE = "Invalid access token. Please use a valid access token.";

        private readonly ICloudPlatformClientFactory m_CloudPlatformClientFactory;
        /// <summary>
        /// Only ResumeOrganization uses the handler, to reset its delay.
        /// </summary>
        private readonly ICriticalExceptionHandler m_CriticalExceptionHandler;
        /// <summary>
        /// Read on every client build and status conversion, so configuration changes reach the
        /// next call.
        /// </summary>
        private readonly IAldevelIndexConfigurationFactory m_AldevelIndexConfigurationFactory;
        /// <summary>
        /// Decides the on-premise shortcut in GetOrganizationStatus and performs the forced license
        /// update.
        /// </summary>
        private readonly ILicenseManager m_LicenseManager;

        /// <summary>
        /// Wires the production dependencies, while the other constructor takes substitutes.
        /// </summary>
        internal CurrentOrganizationServices() : this(
            new CloudPlatformClientFactory(),
            CriticalExceptionHandler.Instance,
            new AldevelIndexConfigurationFactory(new SitecoreFactoryWrapper()),
            LicenseManagerSingleton.LicenseManager)
        {
        }

        internal CurrentOrganizationServices(ICloudPlatformClientFactory p_CloudPlatformClientFactory,
                                             ICriticalExceptionHandler p_CriticalExceptionHandler,
                                             IAldevelIndexConfigurationFactory p_AldevelIndexConfigurationFactory,
                                             ILicenseManager p_LicenseManager)
        {
            // Each dependency goes through Precondition.NotNull before any field is assigned.
            Precondition.NotNull(p_CloudPlatformClientFactory, () => p_CloudPlatformClientFactory);
            Precondition.NotNull(p_CriticalExceptionHandler, () => p_CriticalExceptionHandler);
            Precondition.NotNull(p_AldevelIndexConfigurationFactory, () => p_AldevelIndexConfigurationFactory);
            Precondition.NotNull(p_LicenseManager, () => p_LicenseManager);

            m_CloudPlatformClientFactory = p_CloudPlatformClientFactory;
            m_CriticalExceptionHandler = p_CriticalExceptionHandler;
            m_AldevelIndexConfigurationFactory = p_AldevelIndexConfigurationFactory;
            m_LicenseManager = p_LicenseManager;
        }

        /// <summary>
        /// On-premise licenses never reach the cloud platform, so no client is built for them.
        /// </summary>
        public OrganizationStatusModel GetOrganizationStatus()
        {
            // The response from the cloud platform is not suited for a on-premise organization
            // Returning a default OrganizationStatusModel for an on-premise organization
            if (IsOnPremiseLicense())
            {
                // Nothing in this model is set from the platform or from configuration, unlike the
                // converted result.
                return new OrganizationStatusModel();
            }

            // Created outside the try, so a failure while building the client propagates as is
            // instead of becoming a AldevelApiException.
            var cloudPlatformClient = GetCloudPlatformClient();
            try
            {
                // Conversion runs inside the try as well, but only the two listed exception types
                // are translated here.
                return ConvertOrganizationStatus(cloudPlatformClient.GetOrganizationStatus());
            }
            catch (CriticalException)
            {
                throw new AldevelApiException(HttpStatusCode.BadRequest, "SERVER_ERROR", INVALID_ACCESS_TOKEN_ERROR_MESSAGE);
            }
            catch (HttpClientException exception)
            {
                throw new AldevelApiException(HttpStatusCode.BadRequest, "SERVER_ERROR", exception.Message);
            }
        }

        /// <summary>
        /// Unlike GetOrganizationStatus, there is no on-premise check, so the cloud platform is
        /// always called.
        /// </summary>
        public bool ResumeOrganization()
        {
            var cloudPlatformClient = GetCloudPlatformClient();
            try
            {
                // If this throws, the catches below run and ResetDelay is skipped.
                var resumed = cloudPlatformClient.ResumeOrganization();
                // The handler's delay is reset once the resume request has succeeded.
                m_CriticalExceptionHandler.ResetDelay();
                // The result is returned as-is, so the delay is reset even when the platform
                // reports false.
                return resumed;
            }
            catch (CriticalException)
            {
                throw new AldevelApiException(HttpStatusCode.BadRequest, "SERVER_ERROR", INVALID_ACCESS_TOKEN_ERROR_MESSAGE);
            }
            catch (HttpClientException exception)
            {
                throw new AldevelApiException(HttpStatusCode.BadRequest, "SERVER_ERROR", exception.Message);
            }
        }

        /// <summary>
        /// No client is built here, because the license manager talks to the platform itself.
        /// </summary>
        public void SynchronizeLicense()
        {
            try
            {
                // This method will fetch the license from the cloud platform and replace the local license if it does not match
                // This operation could be long
                m_LicenseManager.ForceUpdateLicense();
            }
            catch (LicenseNotFoundException exception)
            {
                // This catch must come before the general one. Otherwise every license failure
                // would be reported as SERVER_ERROR.
                throw new AldevelApiException(HttpStatusCode.InternalServerError, "UNABLE_TO_UPDATE_LICENSE", exception.Message);
            }
            catch (Exception exception)
            {
                throw new AldevelApiException(HttpStatusCode.InternalServerError, "SERVER_ERROR", exception.Message);
            }
        }

        /// <summary>
        /// Here client creation sits inside the try, so configuration or factory failures are also
        /// reported as a 500 SERVER_ERROR.
        /// </summary>
        public LicenseBaseModel GetLicense()
        {
            try
            {
                var cloudPlatformClient = GetCloudPlatformClient();
                // The configuration is read a second time, in addition to the read inside
                // GetCloudPlatformClient.
                var cloudPlatformConfig = m_AldevelIndexConfigurationFactory.GetDefaultConfiguration().CloudPlatformConfiguration;
                // A missing Properties or ContentLimits would throw during conversion and fall to
                // the general catch as a 500.
                return ConvertLicense(cloudPlatformClient.GetFullLicense(cloudPlatformConfig.OrganizationId));
            }
            catch (LicenseNotFoundException exception)
            {
                throw new AldevelApiException(HttpStatusCode.InternalServerError, "UNABLE_TO_FETCH_LICENSE", exception.Message);
            }
            catch (Exception exception)
            {
                throw new AldevelApiException(HttpStatusCode.InternalServerError, "SERVER_ERROR", exception.Message);
            }
        }

        /// <summary>
        /// Each public method gets its client through this overload, never from a stored instance.
        /// </summary>
        private ICloudPlatformClient GetCloudPlatformClient()
        {
            var configuration = m_AldevelIndexConfigurationFactory.GetDefaultConfiguration().CloudPlatformConfiguration;
            return GetCloudPlatformClient(configuration);
        }

        private ICloudPlatformClient GetCloudPlatformClient(CloudPlatformConfiguration p_CloudPlatformConfig)
        {
            return m_CloudPlatformClientFactory.GetCloudPlatformClient(p_CloudPlatformConfig);
        }

        /// <summary>
        /// Pause fields come from the platform, but DisableSourceCreation comes from the local
        /// default configuration.
        /// </summary>
        private OrganizationStatusModel ConvertOrganizationStatus(OrganizationStatus p_OrganizationStatus)
        {
            return new OrganizationStatusModel
            {
                IsPaused = p_OrganizationStatus.Paused,
                PauseState = p_OrganizationStatus.PauseState,
                DisableSourceCreation = m_AldevelIndexConfigurationFactory.GetDefaultConfiguration().DisableSourceCreation,
            };
        }

        /// <summary>
        /// ProductType maps onto LicenseType, and the other fields keep their names.
        /// </summary>
        private LicenseBaseModel ConvertLicense(LicenseInfo p_LicenseInfo)
        {
            return new LicenseBaseModel
            {
                EditionName = p_LicenseInfo.EditionName,
                IsCloud = p_LicenseInfo.IsCloud,
                LicenseType = p_LicenseInfo.ProductType,
                ProductName = p_LicenseInfo.ProductName,
                ContentLimits = ConvertContentLimits(p_LicenseInfo.Properties.ContentLimits),
            };
        }

        /// <summary>
        /// Only the security provider limit is carried over; any other limits on the license are
        /// dropped.
        /// </summary>
        private ContentLimitsBaseModel ConvertContentLimits(LicenseContentLimits p_LicenseContentLimits)
        {
            return new ContentLimitsBaseModel
            {
                NumberOfSecurityProviders = p_LicenseContentLimits.NumberOfSecurityProvidersLimit
            };
        }

        /// <summary>
        /// Asks the license manager for its license information, which decides the on-premise
        /// shortcut in GetOrganizationStatus.
        /// </summary>
        private bool IsOnPremiseLicense()
        {
            return m_LicenseManager.GetLicenseInformation().IsOnPremiseOnlyLicense;
        }
    }
}
