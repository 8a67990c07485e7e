/*
 * Encrypts and decrypts byte arrays with Rijndael, using a key and IV fetched once at construction
 * from a keys manager that is told not to create keys. Whatever that manager returns or throws
 * decides whether this object can be built. Each call builds a fresh Rijndael instance with the
 * default mode and padding and streams the data through a CryptoStream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace Aldevel.Connectors.Utilities.Encryption
{
  public class RijndaelEncrypter : IEncrypter
  {
    private readonly IEncryptionKeys m_Keys;

    public RijndaelEncrypter(IEncryptionKeysManager p_KeysManager)
    {
      if (p_KeysManager == null)
      {
        throw new ArgumentNullException("p_KeysManager");
      }
      m_Keys = p_KeysManager.ObtainKeys(p_CreateNewKeysIfRequired: false);
    }

    public byte[] DecryptData(byte[] p_DataToDecrypt)
    {
      using (var rijndael = Rijndael.Create())
      {
        // Assigning the Key and IV properties makes the provider reject unsupported lengths before
        // any data is read.
        rijndael.Key = m_Keys.Key;
        rijndael.IV = m_Keys.InitialisationVector;
        var decryptor = rijndael.CreateDecryptor(rijndael.Key, rijndael.IV);
        using (var msDecrypt = new MemoryStream(p_DataToDecrypt))
        {
          using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
          {
            using (var ms = new System.IO.MemoryStream())
            {
              csDecrypt.CopyTo(ms);
              return ms.ToArray();
            }
          }
        }
      }
    }

    public byte[] EncryptData(byte[] p_DataToEncrypt)
    {
      if (p_DataToEncrypt == null || p_DataToEncrypt.Length <= 0)
      {
        throw new ArgumentNullException(string.Format("Data to encrypt is invalid."));
      }

      byte[] encryptedData;
      using (var rijndael = Rijndael.Create())
      {
        var encryptor = rijndael.CreateEncryptor(m_Keys.Key, m_Keys.InitialisationVector);
        using (var MemoryStreamForEncryptedData = new MemoryStream())
        {
          using (var CryptoStreamToEncryptData = new CryptoStream(MemoryStreamForEncryptedData, encryptor, CryptoStreamMode.Write))
          {
            CryptoStreamToEncryptData.Write(p_DataToEncrypt, 0, p_DataToEncrypt.Length);
          }
          // This is read only after the inner using has disposed the CryptoStream, which writes
          // the final padded block. With a 128-bit block, 5 input bytes give 16 output bytes.
          encryptedData = MemoryStreamForEncryptedData.ToArray();
        }
      }
      return encryptedData;
    }
  }
}
