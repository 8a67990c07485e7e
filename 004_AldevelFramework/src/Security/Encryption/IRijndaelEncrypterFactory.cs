/*
 * Creates an encrypter from Aldevel settings and also returns the keys paired with it through an
 * out parameter.
 */
using Aldevel.Framework.Encryption;

namespace Aldevel.Framework.Security.Encryption
{
  public interface IRijndaelEncrypterFactory
  {
    IEncrypter CreateEncrypter(IAldevelSettings p_AldevelSettings, out IEncryptionKeys p_EncryptionKeys);
  }
}
