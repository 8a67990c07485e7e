/*
 * Keeps Rijndael keys in storage reached only through caller-supplied delegates: two getters read
 * the key and IV, and two setters persist them. ObtainKeys reads through the getters and, when
 * either value is missing, either generates a fresh pair and pushes it out through the setters or
 * returns an empty keys object. SaveKeys writes an existing pair through the same setters.
 */
using System;
using System.Linq;

namespace Aldevel.Connectors.Utilities.Encryption
{
  public class DelegateRijndaelKeysManager : IEncryptionKeysManager
  {
    private Func<byte[]> m_GetEncryptionKeyDelegate;
    private Func<byte[]> m_GetInitialisationVectorDelegate;
    private Action<byte[]> m_SetEncryptionKeyDelegate;
    private Action<byte[]> m_SetInitialisationVectorDelegate;

    public DelegateRijndaelKeysManager(Func<byte[]> p_GetEncryptionKeyDelegate, Func<byte[]> p_GetInitialisationVectorDelegate, 
      Action<byte[]> p_SetEncryptionKeyDelegate, Action<byte[]> p_SetInitialisationVectorDelegate)
    {
      if (p_GetEncryptionKeyDelegate == null) { throw new ArgumentNullException("p_GetEncryptionKeyDelegate"); }
      if (p_GetInitialisationVectorDelegate == null) { throw new ArgumentNullException("p_GetInitialisationVectorDelegate"); }
      if (p_SetEncryptionKeyDelegate == null) { throw new ArgumentNullException("p_SetEncryptionKeyDelegate"); }
      if (p_SetInitialisationVectorDelegate == null) { throw new ArgumentNullException("p_SetInitialisationVectorDelegate"); }
      m_GetEncryptionKeyDelegate = p_GetEncryptionKeyDelegate;
      m_GetInitialisationVectorDelegate = p_GetInitialisationVectorDelegate;
      m_SetEncryptionKeyDelegate = p_SetEncryptionKeyDelegate;
      m_SetInitialisationVectorDelegate = p_SetInitialisationVectorDelegate;
    }

    public IEncryptionKeys ObtainKeys(bool p_CreateNewKeysIfRequired)
    {
      var key = m_GetEncryptionKeyDelegate();
      var iv = m_GetInitialisationVectorDelegate();
      // A null or zero-length array counts as absent, and if either one is absent both are treated
      // as missing, so creation below also replaces the one that was present.
      var noKeys = IsEmpty(key) || IsEmpty(iv);
      IEncryptionKeys encryptionKeys;
      if (noKeys && p_CreateNewKeysIfRequired)
      {
        using (var rijndael = System.Security.Cryptography.Rijndael.Create())
        {
          key = rijndael.Key;
          iv = rijndael.IV;
          // The new values are written out through the setters before being returned, so later
          // reads through the getters see the same pair.
          m_SetEncryptionKeyDelegate(key);
          m_SetInitialisationVectorDelegate(iv);
          encryptionKeys = new RijndaelEncryptionKeys(key, iv);
        }
      }
      else if (!noKeys)
      {
        encryptionKeys = new RijndaelEncryptionKeys(key, iv);
      }
      else
      {
        // Reached only when a value is missing and creation was not requested; no exception is
        // raised in that case.
        encryptionKeys = new VoidEncryptionKeys();
      }
      
      return encryptionKeys;
    }

    public void SaveKeys(IEncryptionKeys p_Keys)
    {
      if (p_Keys == null) { throw new ArgumentNullException("p_Keys"); }
      m_SetEncryptionKeyDelegate(p_Keys.Key);
      m_SetInitialisationVectorDelegate(p_Keys.InitialisationVector);
    }

    private bool IsEmpty(byte[] p_Bytes)
    {
      return p_Bytes == null || !p_Bytes.Any();
    }
  }
}
