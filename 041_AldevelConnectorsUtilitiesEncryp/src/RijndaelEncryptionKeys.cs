/*
 * Holds a key pair that accepts only a 32-byte key and a 16-byte IV. The arrays are stored as
 * passed, and the properties cannot be reassigned from outside.
 */
using System;

namespace Aldevel.Connectors.Utilities.Encryption
{
  public class RijndaelEncryptionKeys : IEncryptionKeys
  {
    public const int RIJNDAEL_IV_LENGTH = 16;
    public const int RIJNDAEL_KEY_LENGTH = 32;

    public byte[] InitialisationVector { get; private set; }
    
    public byte[] Key { get; private set; }

    /// <summary>
    /// A null array or one of any other length throws ArgumentException.
    /// </summary>
    public RijndaelEncryptionKeys(byte[] p_Key, byte[] p_IV)
    {
      if (p_Key == null
        || p_Key.Length != RIJNDAEL_KEY_LENGTH)
      {
        throw new ArgumentException("Encryption key is invalid.");
      }
      if (p_IV == null
        || p_IV.Length != RIJNDAEL_IV_LENGTH)
      {
        throw new ArgumentException("Initialisation Vector is invalid.");
      }
      Key = p_Key;
      InitialisationVector = p_IV;
    }
  }
}
