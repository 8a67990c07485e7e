/*
 * Contract for loading, optionally creating, and persisting a key set.
 */
namespace Aldevel.Framework.Encryption
{
    public interface IEncryptionKeysManager
    {
        void SaveKeys(IEncryptionKeys p_Keys);
        IEncryptionKeys ObtainKeys(bool p_CreateNewKeysIfRequired);
    }
}
