using Aldevel.Framework.CNL;
using Aldevel.Framework.Encryption;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using System;
using System.Reflection;
using System.Text;
namespace Aldevel.Framework.Security
{
    /// <summary>
    /// Permet de chiffrer et de déchiffrer des valeurs d’éléments de configuration.
    /// </summary>
    public class ConfigurationValueEncrypter : IConfigurationValueEncrypter
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IEncrypterFactory m_EncrypterFactory;
        private readonly IEncryptedValueEncoder<string> m_EncryptedValueEncoder;
        /// <summary>
        /// Created lazily on first Encrypt or Decrypt, then reused for every later call.
        /// </summary>
        private IEncrypter m_Encrypter;
        /// <summary>
        /// Construit une nouvelle instance de la classe ConfigurationValueEncrypter.
        /// </summary>
        public ConfigurationValueEncrypter()
            : this(new AldevelSettings(new SettingsWrapper()))
        { }

        /// <summary>
        /// Construit une nouvelle instance de la classe ConfigurationValueEncrypter.
        /// </summary>
        /// <param name="p_Settings">Configuration</param>
        public ConfigurationValueEncrypter(IAldevelSettings p_Settings)
            : this(new EncrypterFactory(p_Settings), new EncryptedConfigurationValueEncoder())
        { }

        /// <summary>
        /// Construit une nouvelle instance de la classe ConfigurationValueEncrypter.
        /// </summary>
        /// <param name="p_EncrypterFactory">Factory d’encryption.</param>
        /// <param name="p_EncryptedValueEncoder">Encodeur de valeur chiffrée.</param>
        /// <exception cref="ArgumentNullException" />
        public ConfigurationValueEncrypter(IEncrypterFactory p_EncrypterFactory, IEncryptedValueEncoder<string> p_EncryptedValueEncoder)
        {
            Precondition.NotNull(p_EncrypterFactory, () => () => p_EncrypterFactory);
            Precondition.NotNull(p_EncryptedValueEncoder, () => () => p_EncryptedValueEncoder);

            m_EncrypterFactory = p_EncrypterFactory;
            m_EncryptedValueEncoder = p_EncryptedValueEncoder;
        }
        /// <summary>
        /// Chiffre une chaîne de caractère.
        /// </summary>
        /// <param name="p_Value">Valeur à chiffrer</param>
        /// <returns>Valeur chiffrée.</returns>
        /// <exception cref="ArgumentNullException" />
        public string Encrypt(string p_Value)
        {
            Precondition.NotNull(p_Value, () => () => p_Value);

            EnsureEncrypter();

            // UTF-8 bytes are encrypted and then Base64 encoded, so the result can be stored as
            // configuration text.
            return m_EncryptedValueEncoder.Encode(m_Encrypter.EncryptData(Encoding.UTF8.GetBytes(p_Value)));
        }
        /// <summary>
        /// Déchiffre une chaîne de caractère.
        /// </summary>
        /// <param name="p_EncryptedValue">Valeur chiffrée.</param>
        /// <returns>Valeur déchiffrée.</returns>
        /// <exception cref="ArgumentNullException" />
        public string Decrypt(string p_EncryptedValue)
        {
            Precondition.NotNull(p_EncryptedValue, () => () => p_EncryptedValue);

            EnsureEncrypter();

            // Reverses Encrypt. Input that is not Base64 throws FormatException before any
            // decryption takes place.
            return Encoding.UTF8.GetString(m_Encrypter.DecryptData(m_EncryptedValueEncoder.Decode(p_EncryptedValue)));
        }
        /// <summary>
        /// Decrypts without throwing: on any failure the input itself is returned, and a warning is
        /// logged only when a message is supplied.
        /// </summary>
        public string SafeDecrypt(string p_EncryptedValue,  string p_WarnMessage)
        {
            s_Logger.TraceEntering("SafeDecrypt");
            Precondition.NotNull(p_EncryptedValue, () => () => p_EncryptedValue);

            string defaultValue;
            try
            {
                // An empty input short-circuits to an empty result without creating the encrypter.
                defaultValue = !string.IsNullOrEmpty(p_EncryptedValue) ? Decrypt(p_EncryptedValue) : "";
            }
            catch (Exception ex)
            {
                // The input is returned unchanged on failure, so unencrypted configuration values
                // keep working.
                defaultValue = p_EncryptedValue;
                if(!string.IsNullOrEmpty(p_WarnMessage))
                {
                    s_Logger.Warn(p_WarnMessage, ex);
                }
            }

            s_Logger.TraceExiting("SafeDecrypt");
            return defaultValue;
        }
        private void EnsureEncrypter()
        {
            if (m_Encrypter == null)
            {
                IEncryptionKeys encryptionKeys;
                // Always requests an encrypting instance. The returned keys are not needed here.
                m_Encrypter = m_EncrypterFactory.CreateEncrypter(true, out encryptionKeys);
            }
        }
    }
}
