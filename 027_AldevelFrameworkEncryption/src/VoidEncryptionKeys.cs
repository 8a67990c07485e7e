/*
 * Placeholder keys whose properties return a new empty array on every read.
 */
namespace Aldevel.Framework.Encryption
{
    public class VoidEncryptionKeys : IEncryptionKeys
    {
        public byte[] InitialisationVector { get { return new byte[0]; } }
        public byte[] Key { get { return new byte[0]; } }
    }
}
