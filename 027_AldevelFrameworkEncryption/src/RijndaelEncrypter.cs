/*
 * Encrypts and decrypts byte arrays with Rijndael, using one key set fetched from a keys manager
 * at construction. Each call builds its own Rijndael instance and streams the data through a
 * CryptoStream into memory. The manager is asked with creation turned off, so the keys must
 * already exist. A RijndaelKeysManager then throws here, while a delegate manager may return empty
 * keys that fail once encrypting or decrypting starts.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Aldevel.Framework.Encryption
{
    public class RijndaelEncrypter : IEncrypter
    {
        private readonly IEncryptionKeys m_Keys;

        public RijndaelEncrypter(IEncryptionKeysManager p_KeysManager)
        {
            if(p_KeysManager == null)
                throw new ArgumentNullException("p_KeysManager");

            m_Keys = p_KeysManager.ObtainKeys(false);
        }

        public byte[] DecryptData(byte[] p_DataToDecrypt)
        {
            using(Rijndael rijndael = Rijndael.Create())
            {
                rijndael.Key = m_Keys.Key;
                rijndael.IV = m_Keys.InitialisationVector;

                ICryptoTransform cryptoTransform = rijndael.CreateDecryptor(rijndael.Key, rijndael.IV);
                using(MemoryStream decryptionStreamBacking = new MemoryStream(p_DataToDecrypt))
                {
                    using(CryptoStream decrypt = new CryptoStream(decryptionStreamBacking, cryptoTransform, CryptoStreamMode.Read))
                    {
                        using(MemoryStream msReturn = new MemoryStream())
                        {
                            // Reading through the stream strips the padding; a wrong key or
                            // damaged data usually shows up here as a CryptographicException.
                            decrypt.CopyTo(msReturn);
                            return msReturn.ToArray();
                        }
                    }
                }
            }
        }

        public byte[] EncryptData(byte[] p_DataToEncrypt)
        {
            if(p_DataToEncrypt == null || p_DataToEncrypt.Length == 0)
                throw new ArgumentNullException("Data to encrypt is invalid.");

            byte[] result;
            using(Rijndael rijndael = Rijndael.Create())
            {
                ICryptoTransform encryptor = rijndael.CreateEncryptor(m_Keys.Key, m_Keys.InitialisationVector);
                using(MemoryStream msEncrypt = new MemoryStream())
                {
                    // Output is padded to whole 16-byte blocks, so 5 input bytes become 16 and 16
                    // become 32.
                    using(CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        csEncrypt.Write(p_DataToEncrypt, 0, p_DataToEncrypt.Length);
                    }
                    // This is read only after the CryptoStream is disposed, because disposing
                    // flushes the final padded block.
                    result = msEncrypt.ToArray();
                }
            }
            return result;
        }
    }
}
