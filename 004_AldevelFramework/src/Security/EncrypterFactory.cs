using Aldevel.Framework.CNL;
using Aldevel.Framework.Encryption;
using Aldevel.Framework.Security.Encryption;
using System;
using System.Collections.Concurrent;
namespace Aldevel.Framework.Security
{
    /// <summary>
    /// Permet d'instancier des objets implémentant l'interface d'encryption.
    /// </summary>
    public class EncrypterFactory : IEncrypterFactory
    {
        private readonly IAldevelSettings m_AldevelSettings;
        private readonly Encryption.IRijndaelEncrypterFactory m_RijndaelEncrypterFactory;
        /// <summary>
        /// Construit une nouvelle instance de la classe EncrypterFactory.
        /// </summary>
        /// <param name="p_AldevelSettings">Configuration de la source de données avec laquelle chiffrer ou déchiffrer des informations.</param>
        /// <exception cref="ArgumentNullException" />
        public EncrypterFactory(IAldevelSettings p_AldevelSettings)
            : this(p_AldevelSettings, new Encryption.RijndaelEncrypterFactory())
        { }
        /// <summary>
        /// Construit une nouvelle instance de la classe EncrypterFactory.
        /// </summary>
        /// <param name="p_AldevelSettings">Configuration de la source de données avec laquelle chiffrer ou déchiffrer des informations.</param>
        /// <param name="p_RijndaelEncrypterFactory"><see cref="IRijndaelEncrypterFactory"/> </param>
        /// <exception cref="ArgumentNullException" />
        public EncrypterFactory(IAldevelSettings p_AldevelSettings, Encryption.IRijndaelEncrypterFactory p_RijndaelEncrypterFactory)
        {
            // Both dependencies are required so that CreateEncrypter never dereferences null.
            Precondition.NotNull(p_AldevelSettings, () => () => p_AldevelSettings);
            Precondition.NotNull(p_RijndaelEncrypterFactory, () => () => p_RijndaelEncrypterFactory);

            m_AldevelSettings = p_AldevelSettings;
            m_RijndaelEncrypterFactory = p_RijndaelEncrypterFactory;
        }

        /// <summary>
        /// Méthode permettant de créer un nouvel objet implémentant l'interface d'encryption.
        /// </summary>
        /// <param name="p_EncryptData">Flag indiquant si les données doivent être chiffrées ou déchiffrées.</param>
        /// <param name="p_EncryptionKeys">Référence contenant les clés utilisées pour chiffrer ou déchiffrer les
        /// données.</param>
        /// <returns>Retourne un objet implémentant l'interface d'encryption.</returns> 
        public IEncrypter CreateEncrypter(bool p_EncryptData, out IEncryptionKeys p_EncryptionKeys)
        {
                IEncrypter encrypter;
                // Only the encrypting path produces real keys. The other path returns no-op
                // counterparts so that callers need no null checks.
                if (p_EncryptData)
                {
                    encrypter = m_RijndaelEncrypterFactory.CreateEncrypter(m_AldevelSettings, out p_EncryptionKeys);
                }
                else
                {
                    encrypter = new VoidEncrypter();
                    p_EncryptionKeys = new VoidEncryptionKeys();
                }
                return encrypter;
        }
    }
}
