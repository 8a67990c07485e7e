/*
 * Numbered API error codes, marked obsolete so any use draws a compiler warning pointing to the
 * CommonErrorCodes constants instead.
 */
using System.Diagnostics.CodeAnalysis;

namespace Aldevel.Service.Api.Framework.Errors
{
    [SuppressMessage("Microsoft.Naming", "CA1717:OnlyFlagsEnumsShouldHavePluralNames", Justification = "Assigning integers.")]
    [System.Obsolete("Use constants from \"CommonErrorCodes\" instead.")]
    public enum ErrorCode
    {
        /// <summary>
        /// Explicit values fix each integer regardless of member order.
        /// </summary>
        INVALID_CREDENTIALS = 0,
        INVALID_INDEX_NAME = 1,
        INSUFFICIENT_PERMISSIONS = 2,
        INVALID_PAYLOAD = 3,
        SERVER_ERROR = 4
    }
}
