/*
 * Pass-through encrypter: both methods return the very array passed in, unchanged and uncopied.
 */
namespace Aldevel.Framework.Encryption
{
    public class VoidEncrypter : IEncrypter
    {
        public byte[] EncryptData(byte[] p_DataToEncrypt)
        {
            return p_DataToEncrypt;
        }

        public byte[] DecryptData(byte[] p_DataToDecrypt)
        {
            return p_DataToDecrypt;
        }
    }
}
