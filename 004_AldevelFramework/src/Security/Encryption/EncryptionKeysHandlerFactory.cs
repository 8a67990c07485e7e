/*
 * Builds one of two key handlers: one backed by the database properties, or one backed by a file
 * whose stream factory comes from the given folder path and file name.
 */
namespace Aldevel.Framework.Security.Encryption
{
  public class EncryptionKeysHandlerFactory : IEncryptionKeysHandlerFactory
  {
    public IEncryptionKeysHandler CreateDatabaseEncryptionKeysHandler()
    {
      return new DatabaseEncryptionKeysHandler();
    }

    public IEncryptionKeysHandler CreateFileStreamEncryptionKeysHandler(string p_KeysFolderPath, string p_KeysFileName)
    {
      var factory = new FileStreamFactoryFactory();

      return new StreamEncryptionKeysHandler(factory.CreateFileStreamFactory(p_KeysFolderPath, p_KeysFileName));
    }
  }
}
