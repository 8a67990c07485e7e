/*
 * A StopRebuildException raised when cleaning up the index after a rebuild fails, optionally
 * wrapping the cause.
 */
using Aldevel.Framework.Exceptions;
using System;

namespace Aldevel.CloudPlatformClient.Exceptions
{
    public class CleanUpIndexAfterRebuildException : StopRebuildException
    {
        public CleanUpIndexAfterRebuildException(string p_Message) : base(p_Message)
        { }

        public CleanUpIndexAfterRebuildException(string p_Message, Exception p_InnerException) : base(p_Message, p_InnerException)
        { }
    }
}
