/*
 * Creates key handlers backed either by the database or by a file named by its folder and file
 * name.
 */
namespace Aldevel.Framework.Security.Encryption
{
  public interface IEncryptionKeysHandlerFactory
  {
    IEncryptionKeysHandler CreateDatabaseEncryptionKeysHandler();

    IEncryptionKeysHandler CreateFileStreamEncryptionKeysHandler(string p_KeysFolderPath, string p_KeysFileName);
  }
}
