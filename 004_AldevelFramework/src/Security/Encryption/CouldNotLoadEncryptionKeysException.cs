/*
 * Signals that encryption keys could not be read from their store; the keys manager catches it to
 * fall back to a file or to new keys.
 */
using Aldevel.Framework.Exceptions;
using System;

namespace Aldevel.Framework.Security.Encryption
{
  public class CouldNotLoadEncryptionKeysException : AldevelSearchProviderException
  {
    public CouldNotLoadEncryptionKeysException(string p_Message)
      : base(p_Message)
    {
    }

    public CouldNotLoadEncryptionKeysException(string p_Message, Exception p_InnerException) 
      : base(p_Message, p_InnerException)
    {
    }
  }
}
