using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Utils
{
    public static class ExceptionUtilities
    {
        /// <summary>
        /// Returns an instance of <see cref="Win32Exception"/> that reflects the message of the last
        /// unmanaged Win32 error that happened on current Thread.
        /// </summary>
        /// <returns>An instance of <see cref="Win32Exception"/> that reflects the message of the last
        /// unmanaged Win32 error that happened on current Thread.</returns>
        public static Win32Exception GetWin32Exception()
        {
            // Only meaningful right after a native call made with SetLastError enabled on the same
            // thread.
            return new Win32Exception(Marshal.GetLastWin32Error());
        }

        /// <summary>
        /// Concatenates the <see cref="Exception.Message"/> properties of all the exceptions in the inner
        /// exception chain.
        /// </summary>
        /// <param name="p_Exception">The root exception to get the messages from.</param>
        /// <returns>The concatenated exception messages.</returns>
        public static string GetAllMessages(Exception p_Exception)
        {
            p_Exception.NotNull(() => p_Exception);

            StringBuilder sb = new StringBuilder();
            for (Exception exception = p_Exception; exception != null; exception = exception.InnerException)
            {
                // Messages are joined outermost first with single spaces; empty messages are
                // skipped so no double spaces appear.
                if (!string.IsNullOrEmpty(exception.Message))
                {
                    if (sb.Length > 0)
                        sb.Append(" ");
                    sb.Append(exception.Message);
                }
            }
            return sb.ToString();
        }
    }
}
