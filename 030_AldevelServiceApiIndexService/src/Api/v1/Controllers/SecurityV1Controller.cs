using System.Reflection;
using System.Web.Http;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Service.Api.Framework.Controllers;
using Aldevel.Service.Api.Framework.Routes.Attributes;
using Aldevel.Service.Api.IndexService.Api.v1.Models.Security;
using Aldevel.Service.Api.IndexServiceBase.Indexes;
using Aldevel.Service.Api.IndexServiceBase.Security;

namespace Aldevel.Service.Api.IndexService.Api.v1.Controllers
{
    /// <summary>
    /// A controller that provide methods dealing with security.
    /// </summary>
    [AldevelRoutePrefix("security")]
    public class SecurityV1Controller : AldevelVersionedController
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly ISecurityServicesHandler m_SecurityServicesHandler;

        /// <summary>
        /// Default contructor
        /// </summary>
        public SecurityV1Controller() : this(new SecurityServicesHandler())
        {
        }

        /// <summary>
        /// Lets the handler be substituted; a null handler fails here at construction, not on the
        /// first request.
        /// </summary>
        internal SecurityV1Controller(ISecurityServicesHandler p_SecurityServicesHandler)
        {
            Precondition.NotNull(p_SecurityServicesHandler, () => p_SecurityServicesHandler);
            m_SecurityServicesHandler = p_SecurityServicesHandler;
        }

        /// <summary>
        /// Force security cache refresh for a given identity
        /// </summary>
        /// <returns>Refresh result</returns>
        [HttpPost]
        [AldevelRoute("cache/refresh")]
        public RefreshSecurityCacheIdentityResponse RefreshSecurityCacheIdentity(RefreshSecurityCacheIdentityRequest p_Request)
        {
            // Both checks run before the handler, so an empty name or type never reaches the cache
            // refresh.
            Framework.Contract.ApiPrecondition.NotEmpty(p_Request.IdentityName, "You must provide an identity name");
            Framework.Contract.ApiPrecondition.NotEmpty(p_Request.IdentityType, "You must provide an identity type");

            m_SecurityServicesHandler.RefreshSecurityCacheIdentity(p_Request.IdentityName, p_Request.IdentityType);

            // The response carries no data; getting it only means the handler returned without
            // throwing.
            return new RefreshSecurityCacheIdentityResponse();
        }

        /// <summary>
        /// Force security cache refresh for all identities
        /// </summary>
        [HttpPost]
        [AldevelRoute("cache/refresh/all")]
        public RefreshAllSecurityCacheIdentitiesResponse RefreshAllSecurityCacheIdentities()
        {
            // Takes no input and refreshes every identity; any failure surfaces as an exception
            // instead of a response.
            m_SecurityServicesHandler.RefreshAllSecurityCacheIdentities();

            return new RefreshAllSecurityCacheIdentitiesResponse();
        }

        /// <summary>
        /// Starts the synchronization of Security Identities
        /// </summary>
        /// <returns>The status of the task</returns>
        [HttpPost]
        [AldevelRoute("identities/synchronize")]
        public SynchronizeIdentitiesResponse SynchronizeIdentities()
        {
            // The response is built only after the handler call returns and carries no task
            // status.
            m_SecurityServicesHandler.SynchronizeIdentities();

            return new SynchronizeIdentitiesResponse();
        }

        /// <summary>
        /// Starts the reactivation of disabled Security identities
        /// </summary>
        /// <returns>The status of the task</returns>
        [HttpPost]
        [AldevelRoute("identities/disabled/reactivate")]
        public ReactivateDisabledIdentitiesResponse ReactivateDisabledIdentities()
        {
            // As with synchronization, the response is empty and any handler failure propagates as
            // an exception.
            m_SecurityServicesHandler.ReactivateDisabledIdentities();

            return new ReactivateDisabledIdentitiesResponse();
        }
    }
}
