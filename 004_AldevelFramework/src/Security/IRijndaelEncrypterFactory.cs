/*
 * Builds an encrypter from a keys folder; the three-argument overload also names the keys file and
 * returns its keys through an out parameter.
 */
using Aldevel.Connectors.Utilities.Encryption;

namespace Aldevel.Framework.Security
{
  public interface IRijndaelEncrypterFactory
  {
    IEncrypter CreateEncrypter(string p_KeysFolderPath);

    IEncrypter CreateEncrypter(string p_KeysFolderPath, string p_KeysFileName, out IEncryptionKeys p_EncryptionKeys);
  }
}
