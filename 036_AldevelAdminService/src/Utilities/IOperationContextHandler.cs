using Aldevel.AdminService.AdminService;
using System;

namespace Aldevel.AdminService.Utilities
{
    /// <summary>
    /// Responsible for handling OperationContext manipulations placing an authorization token
    /// on outgoing calls.
    /// </summary>
    public interface IOperationContextHandler
    {
        /// <summary>
        /// Creates a scope for the calls made by the <paramref name="p_AdminServiceInstance"/>.
        /// </summary>
        /// <param name="p_AdminServiceInstance">The <see cref="IAdminService"/> instance used to execute the operations you wish to carry the token.</param>
        /// <returns>A disposable representing the scope.</returns>
        IDisposable CreateScope(IAdminService p_AdminServiceInstance);

        /// <summary>
        /// Sets the current scope's calls to carry the Administration <paramref name="p_Token"/>.
        /// </summary>
        /// <param name="p_Token">The token to add to the current scope's outgoing calls.</param>
        void AddAuthorizationHeaderToCurrentContext(string p_Token);
    }
}
