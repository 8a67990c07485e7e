/*
 * Keeps a Rijndael key and IV in one stream from an IStreamFactory, laid out as the key bytes
 * directly followed by the IV bytes. ObtainKeys reads a fixed-length buffer for each. On any
 * failure it either generates, saves and returns a new pair, or rethrows, depending on its flag.
 * SaveKeys writes the same layout.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Aldevel.Connectors.Utilities.Encryption
{
  public sealed class RijndaelKeysManager : IEncryptionKeysManager
  {
    public const string ENCRYPTION_KEYS_FILE_NAME = "RijndaelEncryptionKeys";

    private readonly IStreamFactory m_StreamFactory;

    public RijndaelKeysManager(IStreamFactory p_StreamFactory)
    {
      if (p_StreamFactory == null)
      {
        throw new ArgumentNullException("p_StreamFactory");
      }
      m_StreamFactory = p_StreamFactory;
    }

    public IEncryptionKeys ObtainKeys(bool p_CreateNewKeysIfRequired)
    {
      var key = new byte[RijndaelEncryptionKeys.RIJNDAEL_KEY_LENGTH];
      var iv = new byte[RijndaelEncryptionKeys.RIJNDAEL_IV_LENGTH];
      IEncryptionKeys encryptionKeys;
      try
      {
        using (var stream = m_StreamFactory.GetReadStream())
        {
          // The key is read before the IV to match the order in which SaveKeys writes them.
          ReadFully(stream, key);
          ReadFully(stream, iv);
        }
        encryptionKeys = new RijndaelEncryptionKeys(key, iv);
      }
      catch (Exception)
      {
        if (p_CreateNewKeysIfRequired)
        {
          using (var rijndael = Rijndael.Create())
          {
            encryptionKeys = new RijndaelEncryptionKeys(rijndael.Key, rijndael.IV);
            SaveKeys(encryptionKeys);
          }
        }
        else
        {
          throw;
        }
      }
      return encryptionKeys;
    }

    public void SaveKeys(IEncryptionKeys p_Keys)
    {
      if (p_Keys == null)
      {
        throw new ArgumentNullException("p_Keys");
      }

      using (var stream = m_StreamFactory.GetWriteStream())
      {
        stream.Write(p_Keys.Key, 0, p_Keys.Key.Length);
        stream.Write(p_Keys.InitialisationVector, 0, p_Keys.InitialisationVector.Length);
      }
    }

    private static void ReadFully(Stream p_Stream, byte[] p_Buffer)
    {
      var offset = 0;
      // Loops because Stream.Read may return fewer bytes than requested; a zero return before the
      // buffer is full means the data ran out.
      while (offset < p_Buffer.Length)
      {
        var read = p_Stream.Read(p_Buffer, offset, p_Buffer.Length - offset);
        if (read <= 0)
        {
          throw new EndOfStreamException();
        }
        offset += read;
      }
    }
  }
}
