namespace Aldevel.AdminService.Exceptions
{
    /// <summary>
    /// Known exception type names reported by the Administration Service.
    /// </summary>
    public static class AdminServiceExceptionTypes
    {
        /// <summary>
        /// The CES service is unavailable.
        /// </summary>
        public const string CES_UNAVAILABLE = "Aldevel.CES.AdminService.Exceptions.ConnectionCOMException";

        /// <summary>
        /// The token used has expired.
        /// </summary>
        public const string EXPIRED_TOKEN_EXCEPTION = "Aldevel.CES.AdminService.Security.Exceptions.ExpiredTokenException";

        /// <summary>
        /// The token used is invalid.
        /// </summary>
        public const string INVALID_TOKEN_EXCEPTION = "Aldevel.CES.AdminService.Security.Exceptions.InvalidTokenException";

        /// <summary>
        /// The license file could not be found.
        /// </summary>
        public const string NO_LICENSE_EXCEPTION = "CGLFile::FileCannotOpenException";
    }
}
