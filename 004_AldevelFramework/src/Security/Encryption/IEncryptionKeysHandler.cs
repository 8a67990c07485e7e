/*
 * Reads and replaces the current encryption keys through a single get and set pair.
 */
using Aldevel.Framework.Encryption;

namespace Aldevel.Framework.Security.Encryption
{
  public interface IEncryptionKeysHandler
  {
    IEncryptionKeys GetKeys();

    void SetKeys(IEncryptionKeys p_Keys);
  }
}
