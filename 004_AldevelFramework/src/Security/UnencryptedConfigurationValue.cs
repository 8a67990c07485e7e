using Aldevel.Framework.CNL;
namespace Aldevel.Framework.Security
{
    // Internal encrypted configuration value that holds a unencrypted value.
    // This class also allows to avoid null checks in the following code.
    internal class UnencryptedConfigurationValue : IEncryptedConfigurationValue
    {
        private readonly string m_UnencryptedValue;
        /// <summary>
        /// Null is rejected, so GetDecryptedValue never returns null.
        /// </summary>
        public UnencryptedConfigurationValue(string p_UnencryptedValue)
        {
            Precondition.NotNull(p_UnencryptedValue, "p_UnencryptedValue");

            m_UnencryptedValue = p_UnencryptedValue;
        }
        public string GetDecryptedValue()
        {
            return m_UnencryptedValue;
        }
    }
}
