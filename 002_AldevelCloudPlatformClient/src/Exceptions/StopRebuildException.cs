/*
 * Signals a failure while stopping a rebuild, and is the base of the cleanup-after-rebuild
 * exception.
 */
using System;
using Aldevel.Framework.Exceptions;

namespace Aldevel.CloudPlatformClient.Exceptions
{
    public class StopRebuildException : AldevelSearchProviderException
    {
        public StopRebuildException(string p_Message) : base(p_Message)
        { }

        public StopRebuildException(string p_Message, Exception p_InnerException) : base(p_Message, p_InnerException)
        { }
    }
}
