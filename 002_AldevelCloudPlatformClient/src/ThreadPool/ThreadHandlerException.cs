using System;

namespace Aldevel.CloudPlatformClient.ThreadPool
{
    /// <summary>
    /// Thread handler exception.
    /// </summary>
    public class ThreadHandlerException : CloudPlatformClientBase.ThreadPool.ThreadHandlerException
    {
        /// <summary>
        /// Construct an exception.
        /// </summary>
        /// <param name="p_Message">Message.</param>
        public ThreadHandlerException(string p_Message) : base(p_Message)
        {
        }

        /// <summary>
        /// Construct an exception.
        /// </summary>
        /// <param name="p_Message">Message.</param>
        /// <param name="p_Exception">Inner exception.</param>
        public ThreadHandlerException(string p_Message, Exception p_Exception) : base(p_Message, p_Exception)
        {
        }

        /// <summary>
        /// Construct an exception.
        /// </summary>
        public ThreadHandlerException()
        {
        }
    }
}
