/*
 * Contract for turning byte arrays into encrypted form and back.
 */
using System.Security.Cryptography;

namespace Aldevel.Framework.Encryption
{
    public interface IEncrypter
    {
        byte[] DecryptData(byte[] p_DataToDecrypt);
        byte[] EncryptData(byte[] p_DataToEncrypt);
    }
}
