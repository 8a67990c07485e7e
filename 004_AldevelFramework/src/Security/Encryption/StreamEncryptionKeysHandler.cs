/*
 * Reads and writes a key and IV as raw bytes through streams from an injected factory, key first
 * and IV second, with no separator or length prefix. GetKeys therefore expects exactly the layout
 * that SetKeys writes.
 */
using System;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Encryption;

namespace Aldevel.Framework.Security.Encryption
{
  public class StreamEncryptionKeysHandler : IEncryptionKeysHandler
  {
    private readonly IStreamFactory m_StreamFactory;

    public StreamEncryptionKeysHandler(IStreamFactory p_StreamFactory)
    {
      Precondition.NotNull(p_StreamFactory, () => p_StreamFactory);
      
      m_StreamFactory = p_StreamFactory;
    }

    public IEncryptionKeys GetKeys()
    {
      var encryptionKey = new byte[32];
      var initVect = new byte[16];

      IEncryptionKeys keys = null;
      
      try
      {
        using (var stream = m_StreamFactory.GetReadStream())
        {
          // A short read does not fail here: it sets that part to null, and the null is passed on
          // to RijndaelEncryptionKeys.
          if (stream.Read(encryptionKey, 0, encryptionKey.Length) < encryptionKey.Length)
          {
            encryptionKey = null;
          }

          if (stream.Read(initVect, 0, initVect.Length) < initVect.Length)
          {
            initVect = null;
          }
        }

        keys = new RijndaelEncryptionKeys(encryptionKey, initVect);
      }
      catch (Exception e)
      {
        // Any exception in the try block, whether from opening the stream, reading it or building
        // the keys, is wrapped in CouldNotLoadEncryptionKeysException.
        throw new CouldNotLoadEncryptionKeysException("Could not load Encryption Keys from stream.", e);
      }
      return keys;
    }

    public void SetKeys(IEncryptionKeys p_Keys)
    {
      Precondition.NotNull(p_Keys, () => p_Keys);

      using (var stream = m_StreamFactory.GetWriteStream())
      {
        stream.Write(p_Keys.Key, 0, p_Keys.Key.Length);
        stream.Write(p_Keys.InitialisationVector, 0, p_Keys.InitialisationVector.Length);
      }
    }
  }
}
