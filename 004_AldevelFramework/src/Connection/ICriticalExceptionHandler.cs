/*
 * Tracks critical errors by code. It registers friendly messages, handles exceptions, reports
 * whether a code has occurred, and validates or resets a delay for one or several codes.
 */
using System;
using System.Collections.Generic;
using Aldevel.Framework.Utils.Rest;

namespace Aldevel.Framework.Connection
{
    public interface ICriticalExceptionHandler
    {
        IList<CriticalError> GetRegisteredCriticalExceptions();

        /// <summary>
        /// Overloads are chosen by the argument's compile-time type: a value typed as
        /// HttpClientException binds here, while one typed as Exception binds to the next overload.
        /// </summary>
        void HandleException(HttpClientException p_Exception, string p_Message);

        void HandleException(Exception p_Exception, string p_Message);

        bool HasCriticalErrorOccurred(string p_ErrorCode);

        void RegisterErrorMessage(string p_ErrorCode, string p_FriendlyErrorMessage);

        void ResetDelay();

        void ValidateDelay(string p_ErrorCode);

        void ValidateDelay(IEnumerable<string> p_ErrorCodes);
    }
}
