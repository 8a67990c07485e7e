/*
 * Exposes a symmetric key and its initialisation vector as raw bytes.
 */
namespace Aldevel.Connectors.Utilities.Encryption
{
  public interface IEncryptionKeys
  {
    byte[] InitialisationVector { get; }
    byte[] Key { get; }
  }
}
