/*
 * Builds an admin service client from a configuration. It creates a WCF channel to the configured
 * binding and endpoint, with server certificate checks done by a custom validator built from the
 * configured thumbprint. It then chooses a call performer based on whether the configuration is
 * secured. Finally it wraps the channel, the performer and the master information into one client.
 */
using System.Linq.Expressions;
using System.ServiceModel;
using System.ServiceModel.Security;
using Aldevel.AdminService.AdminService;
using Aldevel.AdminService.Utilities;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Connection;
#pragma warning disable 618

namespace Aldevel.AdminService
{
    public class AdminServiceClientFactory : IAdminServiceClientFactory
    {
        public IAdminServiceClient GetAdminServiceClient(AdminServiceConfiguration p_AdminServiceConfiguration)
        {
            Precondition.NotNull(p_AdminServiceConfiguration,
                                 () =>
                                 () =>
                                 p_AdminServiceConfiguration);

            var adminServiceChannelFactory = new ChannelFactory<IAdminServiceChannel>(
                p_AdminServiceConfiguration.AdminServiceBinding,
                p_AdminServiceConfiguration.AdminServiceEnpointAddress);
            // This must be set before CreateChannel, because creating a channel opens the factory
            // and WCF makes its credentials read-only once opened.
            adminServiceChannelFactory.Credentials.ServiceCertificate.SslCertificateAuthentication =
                new X509ServiceCertificateAuthentication
                    {
                        CertificateValidationMode = X509CertificateValidationMode.Custom,
                        CustomCertificateValidator =
                            new X509Certificate2Validator(p_AdminServiceConfiguration.CertificateThumbprint)
                    };

            var adminService = adminServiceChannelFactory.CreateChannel();

            IAdminServiceCallPerformer adminServiceCallPerformer;

            // In secured mode, the performer gets the same channel instance as the wrapper, plus
            // the username and password.
            if (p_AdminServiceConfiguration.IsSecured)
            {
                adminServiceCallPerformer = new AdminServiceAuthenticatedCallPerformer(adminService,
                                                                                       new
                                                                                           OperationContextHandler(),
                                                                                       p_AdminServiceConfiguration.
                                                                                           Username,
                                                                                       p_AdminServiceConfiguration.
                                                                                           Password);
            }
            else
            {
                // In unsecured mode, the default performer is used, and the configured username
                // and password are ignored.
                adminServiceCallPerformer = new AdminServiceDefaultCallPerformer();
            }

            // The master information is cast to the AdminService type that the wrapper expects.
            return new AdminServiceClientWrapper(adminService, adminServiceCallPerformer,
                (AdminService.CesMasterInformation)p_AdminServiceConfiguration.CesMasterInformation);
        }
    }
}
