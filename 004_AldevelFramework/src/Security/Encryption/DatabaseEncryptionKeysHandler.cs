/*
 * Stores the encryption keys as one string under the "encryptionKeys" entry of the common database
 * properties. Reading fetches that string and has the converter rebuild the key and IV from it.
 * Writing converts the keys to a string and overwrites the entry. A missing or empty entry is
 * reported as CouldNotLoadEncryptionKeysException, so callers can try another source or create
 * keys.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Encryption;


namespace Aldevel.Framework.Security.Encryption
{
  public class DatabaseEncryptionKeysHandler : IEncryptionKeysHandler
  {
    private readonly IDatabaseProperties m_DatabaseProperties;
    private readonly IEncryptionKeysAsStringConverter m_EncryptionKeysAsStringConverter;

    /// <summary>
    /// The parameterless constructor wires in the default converter and the common database
    /// properties; the internal one takes both so they can be substituted.
    /// </summary>
    public DatabaseEncryptionKeysHandler() : this(new EncryptionKeysAsStringConverter(), new DatabasePropertiesFactory().GetCommonDatabaseProperties())
    {
    }

    internal DatabaseEncryptionKeysHandler(IEncryptionKeysAsStringConverter p_EncryptionKeysAsStringConverter, IDatabaseProperties p_DatabaseProperties)
    {
      Precondition.NotNull(p_EncryptionKeysAsStringConverter, () => p_EncryptionKeysAsStringConverter);
      Precondition.NotNull(p_DatabaseProperties, () => p_DatabaseProperties);

      m_EncryptionKeysAsStringConverter = p_EncryptionKeysAsStringConverter;
      m_DatabaseProperties = p_DatabaseProperties;
    }

    public IEncryptionKeys GetKeys()
    {
      string encryptionKeys = m_DatabaseProperties.GetStringValue("encryptionKeys", null);

      // Null and empty strings are both treated as absent, so an entry saved as an empty string
      // also counts as missing.
      if (string.IsNullOrEmpty(encryptionKeys))
      {
        throw new CouldNotLoadEncryptionKeysException(string.Format("The {0} value was not found in the database properties.", "encryptionKeys"));
      }

      return m_EncryptionKeysAsStringConverter.ConvertStringToEncryptionKeys(encryptionKeys);
    }

    public void SetKeys(IEncryptionKeys p_Keys)
    {
      Precondition.NotNull(p_Keys, () => p_Keys);

      var keysAsString = m_EncryptionKeysAsStringConverter.ConvertEncryptionKeysToString(p_Keys);
      m_DatabaseProperties.SetStringValue("encryptionKeys", keysAsString);
    }
  }
}
