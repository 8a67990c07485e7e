/*
 * Signals that permissions could not be sent, as a search provider exception with an optional
 * inner exception.
 */
using System;
using Aldevel.Framework.Exceptions;

namespace Aldevel.CloudPlatformClient.Exceptions
{
    public class CannotSendPermissionsException : AldevelSearchProviderException
    {
        public CannotSendPermissionsException(string p_Message) : base(p_Message)
        { }

        public CannotSendPermissionsException(string p_Message, Exception p_InnerException) : base(p_Message, p_InnerException)
        { }
    }
}
