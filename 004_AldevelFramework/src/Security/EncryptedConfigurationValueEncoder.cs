using Aldevel.Framework.CNL;
using System;
namespace Aldevel.Framework.Security
{
    /// <summary>
    /// Permet d’encoder une valeur chiffrée dans une chaîne de caractère.
    /// </summary>
    public class EncryptedConfigurationValueEncoder : IEncryptedValueEncoder<string>
    {
        /// <summary>
        /// Permet d’encoder une valeur chiffrée.
        /// </summary>
        /// <param name="p_EncryptedValue">Valeur à encoder.</param>
        /// <returns>Valeur chiffrée.</returns>
        /// <exception cref="ArgumentNullException" />
        public string Encode(byte[] p_EncryptedValue)
        {
            Precondition.NotNull(p_EncryptedValue, () => () => p_EncryptedValue);

            // Base64 keeps the encrypted bytes storable as configuration text.
            return Convert.ToBase64String(p_EncryptedValue);
        }
        /// <summary>
        /// Décode une valeur chiffrée.
        /// </summary>
        /// <param name="p_EncodedValue">Valeur chiffrée.</param>
        /// <returns>Tableau d’octets.</returns>
        /// <exception cref="ArgumentNullException" />
        public byte[] Decode(string p_EncodedValue)
        {
            Precondition.NotNull(p_EncodedValue, () => () => p_EncodedValue);

            // Throws FormatException on input that is not valid Base64. Callers rely on this to
            // detect plain text.
            return Convert.FromBase64String(p_EncodedValue);
        }
    }
}
