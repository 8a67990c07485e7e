using System;

namespace Aldevel.AdminService
{
    /// <summary>
    /// Runs an admin service call, with or without authentication.
    /// </summary>
    public interface IAdminServiceCallPerformer
    {
        void PerformCall(Action p_Call);

        T PerformCall<T>(Func<T> p_Call);
    }
}
