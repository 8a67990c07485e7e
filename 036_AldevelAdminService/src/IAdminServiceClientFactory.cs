/*
 * Turns one AdminServiceConfiguration into an admin service client.
 */
using Aldevel.Framework.Configuration;

namespace Aldevel.AdminService
{
    public interface IAdminServiceClientFactory
    {
        IAdminServiceClient GetAdminServiceClient(AdminServiceConfiguration p_AdminServiceConfiguration);
    }
}
