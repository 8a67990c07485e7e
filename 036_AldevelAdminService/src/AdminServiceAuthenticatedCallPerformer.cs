using System;
using System.ServiceModel;
using Aldevel.AdminService.AdminService;
using Aldevel.AdminService.Utilities;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;

namespace Aldevel.AdminService
{
    /// <summary>
    /// An implementation of the <see cref="IAdminServiceCallPerformer"/> interface that
    /// performs calls on the <see cref="IAdminService"/> by authenticating against the
    /// AdminService.<para/>
    /// If a call has to be made while the token is expired, the authentication process is performed again and
    /// the caller does not have to handle this expiration himself.
    /// To authenticate against the AdminService, the caller must supply the IAdminService instance that must be
    /// authenticated and credentials to use for the authentication.
    /// </summary>
    public class AdminServiceAuthenticatedCallPerformer : IAdminServiceCallPerformer
    {
        private readonly IAdminService m_AdminService;
        private readonly IOperationContextHandler m_OperationContextHandler;
        /// <summary>
        /// Null until the first call, then replaced each time the server reports the token as
        /// expired or invalid.
        /// </summary>
        private string m_CurrentToken;
        private readonly string m_Username;
        private readonly string m_Password;
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Initializes a new instance of the <see cref="AdminServiceAuthenticatedCallPerformer"/> class.
        /// </summary>
        /// <param name="p_AdminService">An instance of the AdminService, which has to be authenticated.</param>
        /// <param name="p_OperationContextHandler">A helper object allowing to handle the OperationContextScope.</param>
        /// <param name="p_Username">The username allowing to authenticate against the AdminService.</param>
        /// <param name="p_Password">The password matching the username and allowing to authenticate against the AdminService.</param>
        public AdminServiceAuthenticatedCallPerformer(IAdminService p_AdminService, IOperationContextHandler p_OperationContextHandler, string p_Username, string p_Password)
        {
            // argument checking
            Precondition.NotEmpty(p_Username, () => p_Username);
            Precondition.NotEmpty(p_Password, () => p_Password);
            Precondition.NotNull(p_AdminService, () => p_AdminService);
            Precondition.NotNull(p_OperationContextHandler, () => p_OperationContextHandler);

            m_Username = p_Username;
            m_Password = p_Password;
            m_AdminService = p_AdminService;
            m_OperationContextHandler = p_OperationContextHandler;
        }

        /// <summary>
        /// Performs the requested call against the underlying <see cref="IAdminService"/>.
        /// </summary>
        /// <param name="p_Call">The call to perform against the IAdminService.</param>
        public void PerformCall(Action p_Call)
        {
            // Signs in lazily, so constructing this class makes no server call. It also keeps the
            // header step from rejecting a null token.
            EnsureTokenIsPresent();

            // A true result means the token was refreshed and the call did not complete, so it is
            // run exactly once more; the retry's result is not inspected.
            if (TryPerformCall(() =>
            {
                p_Call.Invoke();
                return true;
            }))
                // throw away the token and try again
                TryPerformCall(() =>
                    {
                        p_Call.Invoke();
                        return true;
                    });
        }

        /// <summary>
        /// Performs the requested call against the underlying <see cref="IAdminService"/>.
        /// </summary>
        /// <param name="p_Call">The call to perform against the IAdminService.</param>
        /// <typeparam name="T">The return type of the call to perform.</typeparam>
        /// <returns>The return value of the call to perform against the AdminService.</returns>
        public T PerformCall<T>(Func<T> p_Call)
        {
            EnsureTokenIsPresent();

            T result;
            // After a retry, result holds the second attempt's value. If the retry also hits a
            // token fault, default(T) is returned.
            if (TryPerformCall(p_Call, out result))
                // throw away the token and try again
                TryPerformCall(p_Call, out result);

            return result;
        }

        private bool TryPerformCall<T>(Func<T> p_Call)
        {
            T ignored;
            return TryPerformCall(p_Call, out ignored);
        }

        /// <summary>
        /// Returns true only after a token fault, once a fresh token is stored; p_Result then stays
        /// default(T). Any other fault, and any other exception type, propagates.
        /// </summary>
        private bool TryPerformCall<T>(Func<T> p_Call, out T p_Result)
        {
            bool result = false;
            p_Result = default(T);

            try
            {
                using (m_OperationContextHandler.CreateScope(m_AdminService))
                {
                    // The header has to be added inside the scope, since it goes onto that scope's
                    // OperationContext.
                    m_OperationContextHandler.AddAuthorizationHeaderToCurrentContext(m_CurrentToken);

                    p_Result = p_Call.Invoke();
                }
            }
            catch (FaultException<ExceptionDetail> e)
            {
                // Fault types are matched by full type name, ignoring case.
                if (e.Detail.Type.Equals("Aldevel.CES.AdminService.Security.Exceptions.ExpiredTokenException", StringComparison.OrdinalIgnoreCase) ||
                    e.Detail.Type.Equals("Aldevel.CES.AdminService.Security.Exceptions.InvalidTokenException", StringComparison.OrdinalIgnoreCase))
                {
                    // This runs after the scope is disposed, so the sign-in is sent without the
                    // stale header. If it throws, that exception reaches the caller.
                    m_CurrentToken = m_AdminService.Authenticate(m_Username, m_Password);
                    result = true;
                }
                else
                    throw;
            }

            return result;
        }

        private void EnsureTokenIsPresent()
        {
            if (string.IsNullOrEmpty(m_CurrentToken))
            {
                s_Logger.Debug("SearchProvider isn't currently authenticated against the AdminService. Authenticating.");
                m_CurrentToken = m_AdminService.Authenticate(m_Username, m_Password);
            }
        }
    }
}
