/*
 * Converts encryption keys to a string and back, so keys can be stored or passed around as text.
 */
using Aldevel.Framework.Encryption;

namespace Aldevel.Framework.Security.Encryption
{
  public interface IEncryptionKeysAsStringConverter
  {
    IEncryptionKeys ConvertStringToEncryptionKeys(string p_EncryptionKeysValue);

    string ConvertEncryptionKeysToString(IEncryptionKeys p_EncryptionKeys);
  }
}
