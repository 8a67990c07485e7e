using Aldevel.CloudPlatformClientBase.ThreadPool;

namespace Aldevel.CloudPlatformClient.ThreadPool
{
    /// <summary>
    /// Thread handler context.
    /// </summary>
    public class ThreadHandlerContext : IThreadHandlerContext
    {
        #region Members

        /// <summary>
        /// Gets or sets if the thread is in error state.
        /// </summary>
        /// <value>True if the thread has an error.</value>
        public bool InError { get; set;}

        /// <summary>
        /// Gets or sets exception given back by the thread.
        /// </summary>
        /// <value>The exception.</value>
        public CloudPlatformClientBase.ThreadPool.ThreadHandlerException Exception { get; set;}

        /// <summary>
        /// Gets or sets a context reference.
        /// </summary>
        /// <value>The context reference.</value>
        public object ContextReference { get; set;}

        #endregion

        #region Methods

        /// <summary>
        /// Set an exception for this thread handler context.
        /// </summary>
        /// <param name="p_Message">Exception message.</param>
        /// <param name="p_Exception">The exception.</param>
        public void SetException(string p_Message, System.Exception p_Exception)
        {
            // The flag is set together with the exception so that callers can check InError alone
            // after waiting on the done event.
            InError = true;
            // The inner exception is wrapped in the base-library ThreadHandlerException type that
            // the Exception property declares.
            Exception = new CloudPlatformClientBase.ThreadPool.ThreadHandlerException(p_Message, p_Exception);
        }

        #endregion
    }
}
