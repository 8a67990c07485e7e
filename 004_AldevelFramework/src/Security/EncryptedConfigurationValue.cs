/*
 * Wraps one configuration value and decrypts it through the supplied encrypter, caching the
 * plaintext. Decryption first runs in the constructor. If the encrypter throws FormatException,
 * the raw value is treated as unencrypted and used as is, with a warning. Any other exception is
 * logged and leaves the cache empty.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using System;
using System.Reflection;
namespace Aldevel.Framework.Security
{
    internal class EncryptedConfigurationValue : IEncryptedConfigurationValue
    {
        private const string UNENCRYPTED_ORIGINAL_VALUE_MESSAGE = "The format of the {0} configuration element value seems to be unencrypted. The element value will be used as is.";
        private const string DECRYPTION_ERROR_MESSAGE = "An error occurred while decrypting the {0} configuration element value.";
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly string m_PropertyName;
        private readonly string m_OriginalValue;
        private readonly IConfigurationValueEncrypter m_ConfigurationValueEncrypter;
        /// <summary>
        /// Null means no usable result yet: either decryption failed with a non-format error or the
        /// encrypter returned null.
        /// </summary>
        private string m_DecryptedValue;
        public EncryptedConfigurationValue(string p_PropertyName, string p_OriginalValue, IConfigurationValueEncrypter p_ConfigurationValueEncrypter)
        {
            Precondition.NotEmpty(p_PropertyName, "p_PropertyName");
            Precondition.NotNull(p_OriginalValue, "p_OriginalValue");
            Precondition.NotNull(p_ConfigurationValueEncrypter, "p_ConfigurationValueEncrypter");

            m_PropertyName = p_PropertyName;
            m_OriginalValue = p_OriginalValue;
            m_ConfigurationValueEncrypter = p_ConfigurationValueEncrypter;

            // Decrypting eagerly logs a malformed or undecryptable value when the object is built,
            // not at first use.
            DecryptValue();
        }
        public string GetDecryptedValue()
        {
            if (m_DecryptedValue == null)
            {
                // A failed attempt is retried on every call until one succeeds.
                DecryptValue();
            }
            // Callers get an empty string, never null, while decryption keeps failing.
            return m_DecryptedValue ?? "";
        }
        private void DecryptValue()
        {
            s_Logger.TraceEntering("DecryptValue");

            if (string.IsNullOrEmpty(m_OriginalValue))
            {
                // Empty input skips the encrypter and caches "", so later calls never retry it.
                m_DecryptedValue = "";
                s_Logger.TraceExiting("DecryptValue");
                return;
            }
            
            try
            {
                m_DecryptedValue = m_ConfigurationValueEncrypter.Decrypt(m_OriginalValue);
            }
            catch (FormatException)
            {
                // Value may be unencrypted: send warning and use original value.
                s_Logger.Warn(UNENCRYPTED_ORIGINAL_VALUE_MESSAGE, m_PropertyName);
                m_DecryptedValue = m_OriginalValue;
            }
            catch (Exception p_Exception)
            {
                // The cache is left null here, which makes GetDecryptedValue try again.
                s_Logger.Error(string.Format(DECRYPTION_ERROR_MESSAGE, m_PropertyName), p_Exception);
            }

            s_Logger.TraceExiting("DecryptValue");
        }
    }
}
