namespace Aldevel.AdminService.AdminService
{
    /// <summary>
    /// The admin service contract over a WCF client channel, as ChannelFactory creates it.
    /// </summary>
    public interface IAdminServiceChannel : IAdminService, System.ServiceModel.IClientChannel
    {
    }
}
