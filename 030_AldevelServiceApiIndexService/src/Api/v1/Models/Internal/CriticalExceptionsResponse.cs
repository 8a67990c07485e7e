using System;
using System.Collections.Generic;

namespace Aldevel.Service.Api.IndexService.Api.v1.Models.Internal
{
    /// <summary>
    /// A model representing a critical exception.
    /// </summary>
    public class CriticalExceptionModel
    {
        /// <summary>
        /// The error code of the critical exception.
        /// </summary>
        public string ErrorCode { get; internal set; }

        /// <summary>
        /// The user friendly error message.
        /// </summary>
        public string FriendlyErrorMessage { get; internal set; }

        /// <summary>
        /// The last occurrence date.
        /// </summary>
        public DateTime LastOccurrence { get; internal set; }
    }

    /// <summary>
    /// A model containing a list of critical exceptions.
    /// </summary>
    public class CriticalExceptionsResponse
    {
        /// <summary>
        /// A list of critical exceptions.
        /// </summary>
        public IList<CriticalExceptionModel> CriticalExceptions { get; set; }
    }
}
