using System;

namespace Aldevel.Framework.Utils.Rest
{
    /// <summary>
    /// Contains the state of the asynchronous request.
    /// </summary>
    public class RequestCallbackDelegateArguments
    {
        /// <summary>
        /// True when the asynchronous request succeeded.
        /// </summary>
        public bool IsSuccess { get; set; }
        /// <summary>
        /// The exception thrown when the asynchronous request failed.
        /// </summary>
        public Exception Exception { get; set; }
    }
}
