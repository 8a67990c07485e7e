/*
 * Placeholder keys whose key and IV are each a new empty array on every read.
 */
namespace Aldevel.Connectors.Utilities.Encryption
{
  public class VoidEncryptionKeys : IEncryptionKeys
  {
    public byte[] InitialisationVector
    {
      get { return new byte[] { }; }
    }

    public byte[] Key
    {
      get { return new byte[] { }; }
    }
  }
}
