/*
 * Creates an encrypter from a boolean flag and returns the associated keys through an out
 * parameter.
 */
using Aldevel.Framework.Encryption;

namespace Aldevel.Framework.Security
{
  public interface IEncrypterFactory
  {
    IEncrypter CreateEncrypter(bool p_EncryptData, out IEncryptionKeys p_EncryptionKeys);
  }
}
