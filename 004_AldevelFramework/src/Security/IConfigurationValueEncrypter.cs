/*
 * Encrypts and decrypts configuration strings; SafeDecrypt takes a warning message alongside the
 * value to decrypt.
 */
namespace Aldevel.Framework.Security
{
  public interface IConfigurationValueEncrypter
  {
    string Encrypt(string p_Value);

    string Decrypt(string p_EncryptedValue);

    string SafeDecrypt(string p_EncryptedValue, string p_WarnMessage);
  }
}
