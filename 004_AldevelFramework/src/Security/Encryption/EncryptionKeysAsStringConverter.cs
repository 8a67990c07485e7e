/*
 * Turns a key-and-IV pair into one encoded string and back by joining the key bytes and the IV
 * bytes into one array, which the injected encoder encodes or decodes. Both directions use the
 * same encoder, so a string from ConvertEncryptionKeysToString reads back through
 * ConvertStringToEncryptionKeys only if Decode reverses Encode.
 */
using System;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Encryption;

namespace Aldevel.Framework.Security.Encryption
{
  public class EncryptionKeysAsStringConverter : IEncryptionKeysAsStringConverter
  {
    private readonly IEncryptedValueEncoder<string> m_EncryptedValueEncoder;

    public EncryptionKeysAsStringConverter() : this(new EncryptedConfigurationValueEncoder())
    {
    }

    internal EncryptionKeysAsStringConverter(IEncryptedValueEncoder<string> p_EncryptedValueEncoder)
    {
      Precondition.NotNull(p_EncryptedValueEncoder, () => p_EncryptedValueEncoder);

      m_EncryptedValueEncoder = p_EncryptedValueEncoder;
    }

    public IEncryptionKeys ConvertStringToEncryptionKeys(string p_EncryptionKeysValue)
    {
      Precondition.NotEmpty(p_EncryptionKeysValue, () => p_EncryptionKeysValue);

      var decodedValue = m_EncryptedValueEncoder.Decode(p_EncryptionKeysValue);

      // The decoded bytes are split by fixed lengths: the key takes the first RIJNDAEL_KEY_LENGTH
      // bytes and the IV takes the next RIJNDAEL_IV_LENGTH. Extra trailing bytes are ignored, and
      // too few make BlockCopy throw ArgumentException.
      var encryptionKey = new byte[RijndaelEncryptionKeys.RIJNDAEL_KEY_LENGTH];
      var initialisationVector = new byte[RijndaelEncryptionKeys.RIJNDAEL_IV_LENGTH];

      Buffer.BlockCopy(decodedValue, 0, encryptionKey, 0, encryptionKey.Length);
      Buffer.BlockCopy(decodedValue, encryptionKey.Length, initialisationVector, 0, initialisationVector.Length);

      return new RijndaelEncryptionKeys(encryptionKey, initialisationVector);
    }

    public string ConvertEncryptionKeysToString(IEncryptionKeys p_EncryptionKeys)
    {
      Precondition.NotNull(p_EncryptionKeys, () => p_EncryptionKeys);

      // The buffer is a fixed 48 bytes: if the key and IV together are shorter, zero bytes stay at
      // the end, and if they are longer, BlockCopy throws ArgumentException.
      var encryptionKeyAsBytes = new byte[48];

      // Concatenate the key and the IV, to pass them to the encoder
      Buffer.BlockCopy(p_EncryptionKeys.Key, 0, encryptionKeyAsBytes, 0, p_EncryptionKeys.Key.Length);
      Buffer.BlockCopy(p_EncryptionKeys.InitialisationVector, 0, encryptionKeyAsBytes, p_EncryptionKeys.Key.Length, p_EncryptionKeys.InitialisationVector.Length);
     
      return m_EncryptedValueEncoder.Encode(encryptionKeyAsBytes);
    }
  }
}
