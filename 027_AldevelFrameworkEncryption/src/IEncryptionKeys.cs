/*
 * Read-only pair of symmetric key bytes and initialisation vector.
 */
namespace Aldevel.Framework.Encryption
{
    public interface IEncryptionKeys
    {
        byte[] InitialisationVector { get; }
        byte[] Key { get; }
    }
}
