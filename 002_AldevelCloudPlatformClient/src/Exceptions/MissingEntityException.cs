/*
 * Signals a missing entity as a search provider exception, optionally carrying the inner
 * exception.
 */
using System;
using Aldevel.Framework.Exceptions;

namespace Aldevel.CloudPlatformClient.Exceptions
{
    public class MissingEntityException : AldevelSearchProviderException
    {
        public MissingEntityException(string p_Message) : base(p_Message)
        { }

        public MissingEntityException(string p_Message, Exception p_InnerException) : base(p_Message, p_InnerException)
        { }
    }
}
