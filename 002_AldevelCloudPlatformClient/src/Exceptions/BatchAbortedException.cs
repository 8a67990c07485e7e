/*
 * Signals an aborted batch as a search provider exception, with or without an inner exception as
 * the cause.
 */
using System;
using Aldevel.Framework.Exceptions;

namespace Aldevel.CloudPlatformClient.Exceptions
{
    public class BatchAbortedException : AldevelSearchProviderException
    {
        public BatchAbortedException(string p_Message) : base(p_Message)
        { }

        public BatchAbortedException(string p_Message, Exception p_InnerException) : base(p_Message, p_InnerException)
        { }
    }
}
