using System;
using Aldevel.AdminService.AdminService;

namespace Aldevel.AdminService
{
    /// <summary>
    /// An implementation of the <see cref="IAdminServiceCallPerformer"/> interface that
    /// performs calls on the <see cref="IAdminService"/> by simply submitting the calls.
    /// </summary>
    public class AdminServiceDefaultCallPerformer : IAdminServiceCallPerformer
    {
        /// <summary>
        /// Performs the requested call against the underlying <see cref="IAdminService"/>.
        /// </summary>
        /// <param name="p_Call">The call to perform against the IAdminService.</param>
        public void PerformCall(Action p_Call)
        {
            // Runs the call once, with no authentication header and no retry; any exception
            // reaches the caller unchanged.
            p_Call.Invoke();
        }

        /// <summary>
        /// Performs the requested call against the underlying <see cref="IAdminService"/>.
        /// </summary>
        /// <typeparam name="T">The return type of the call to perform.</typeparam>
        /// <param name="p_Call">The call to perform against the IAdminService.</param>
        /// <returns>The return value of the call to perform against the AdminService.</returns>
        public T PerformCall<T>(Func<T> p_Call)
        {
            // Same as the void overload, but returns the call's value.
            return p_Call.Invoke();
        }
    }
}
