using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Aldevel.AdminService.AdminService;
using Aldevel.Framework.CNL;

namespace Aldevel.AdminService.Utilities
{
    /// <summary>
    /// A class helping to call the AdminService in a <see cref="OperationContextScope"/> and adding a soap message header for authentication.
    /// </summary>
    public class OperationContextHandler : IOperationContextHandler
    {
        /// <summary>
        /// A SOAP header is matched by name and namespace together, so changing either changes
        /// which header carries the token.
        /// </summary>
        private const string AUTHORIZATION_HEADER_NAME = "AuthorizationHeader";
        private const string AUTHORIZATION_HEADER_NAMESPACE = "http://tempuri.org/IAdminService";

        /// <summary>
        /// Adds an AuthorizationHeader with as a soap message header for the current operation context.
        /// </summary>
        /// <param name="p_Token">The token to be added to the soap message header.</param>
        public void AddAuthorizationHeaderToCurrentContext(string p_Token)
        {
            Precondition.NotEmpty(p_Token, () => p_Token);

            MessageHeader messageHeader = MessageHeader.CreateHeader(AUTHORIZATION_HEADER_NAME, AUTHORIZATION_HEADER_NAMESPACE, p_Token);
            // OperationContext.Current is only set inside an OperationContextScope, so this must
            // run after CreateScope and before the call it applies to.
            OperationContext.Current.OutgoingMessageHeaders.Add(messageHeader);
        }

        /// <summary>
        /// Creates a new OperationContextScope for the given AdminService.
        /// </summary>
        /// <param name="p_AdminServiceInstance">The AdminService to call in the OperationContextScope.</param>
        /// <returns>An OperationContextScope for an AdminService call.</returns>
        public IDisposable CreateScope(IAdminService p_AdminServiceInstance)
        {
            Precondition.NotNull(p_AdminServiceInstance, () => p_AdminServiceInstance);

            // The proxy must also be an IClientChannel. Disposing the returned scope restores the
            // previous context.
            return new OperationContextScope(p_AdminServiceInstance as IClientChannel);
        }
    }
}
