/*
 * Persists a Rijndael key and IV as raw bytes in a factory-provided stream, key first and IV
 * immediately after, with no header or lengths. ObtainKeys reads fixed-size buffers back. On any
 * failure it either generates, saves and returns a new pair, or rethrows, depending on the flag.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Aldevel.Framework.Encryption
{
    public sealed class RijndaelKeysManager : IEncryptionKeysManager
    {
        public const string ENCRYPTION_KEYS_FILE_NAME = "RijndaelEncryptionKeys";

        private readonly IStreamFactory m_StreamFactory;

        public RijndaelKeysManager(IStreamFactory p_StreamFactory)
        {
            if(p_StreamFactory == null)
                throw new ArgumentNullException("p_StreamFactory");
            m_StreamFactory = p_StreamFactory;
        }

        public IEncryptionKeys ObtainKeys(bool p_CreateNewKeysIfRequired)
        {
            // Sizes come from RijndaelEncryptionKeys constants; bytes beyond key plus IV are never
            // read.
            byte[] key = new byte[RijndaelEncryptionKeys.RIJNDAEL_KEY_LENGTH];
            byte[] iv = new byte[RijndaelEncryptionKeys.RIJNDAEL_IV_LENGTH];
            IEncryptionKeys result;
            try
            {
                using(Stream s = m_StreamFactory.GetReadStream())
                {
                    ReadFully(s, key);
                    ReadFully(s, iv);
                }
                result = new RijndaelEncryptionKeys(key, iv);
            }
            catch(Exception)
            {
                if(p_CreateNewKeysIfRequired)
                {
                    using(Rijndael rijndael = Rijndael.Create())
                    {
                        result = new RijndaelEncryptionKeys(rijndael.Key, rijndael.IV);
                        // Saving before returning lets the next call read this pair instead of
                        // generating a different one.
                        SaveKeys(result);
                    }
                }
                else
                    throw;
            }
            return result;
        }

        public void SaveKeys(IEncryptionKeys p_Keys)
        {
            if(p_Keys == null)
                throw new ArgumentNullException("p_Keys");

            using(Stream s = m_StreamFactory.GetWriteStream())
            {
                s.Write(p_Keys.Key, 0, p_Keys.Key.Length);
                s.Write(p_Keys.InitialisationVector, 0, p_Keys.InitialisationVector.Length);
            }
        }

        /// <summary>
        /// Stream.Read may return fewer bytes than asked, so this loops until the buffer is full.
        /// For example, a stream that ends 20 bytes into a 32-byte buffer returns zero and raises
        /// EndOfStreamException.
        /// </summary>
        private static void ReadFully(Stream p_Stream, byte[] p_Buffer)
        {
            int offset = 0;
            while(offset < p_Buffer.Length)
            {
                int read = p_Stream.Read(p_Buffer, offset, p_Buffer.Length - offset);
                if(read <= 0)
                    throw new EndOfStreamException();
                offset += read;
            }
        }
    }
}
