/*
 * Hashes strings to Base64 text with SHA-1 over their UTF-8 bytes, and checks a string against
 * such a hash by hashing it again.
 */
using Aldevel.Framework.CNL;
using System;
using System.Security.Cryptography;
using System.Text;
namespace  Aldevel.Framework.Security
{
    internal class StringHasher : IStringHasher
    {
        public string Hash(string p_Value)
        {
            Precondition.NotNull(p_Value, () => () => p_Value);

            byte[] hashedValue;

            using (SHA1CryptoServiceProvider sha1CryptoService = new SHA1CryptoServiceProvider())
            {
                hashedValue = sha1CryptoService.ComputeHash(Encoding.UTF8.GetBytes(p_Value));
            }

            return Convert.ToBase64String(hashedValue);
        }

        public bool Verify(string p_Value, string p_HashedValue)
        {
            Precondition.NotNull(p_Value, () => () => p_Value);
            Precondition.NotNull(p_HashedValue, () => () => p_HashedValue);

            // Ordinal, case-sensitive comparison of the Base64 text. A SHA-1 digest is 20 bytes,
            // so a matching hash is always 28 characters.
            return this.Hash(p_Value).Equals(p_HashedValue);
        }
    }
}
