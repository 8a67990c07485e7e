/*
 * Adapts Sitecore DatabaseProperties to IDatabaseProperties, passing each property name to
 * Precondition.NotEmpty on every read and write before delegating. Integer access goes through the
 * Sitecore typed methods; string access goes through its indexer.
 */
using Aldevel.Framework.CNL;
using Sitecore.Data;

namespace Aldevel.Framework.Databases
{
  public class DatabasePropertiesWrapper : IDatabaseProperties
  {
    private readonly DatabaseProperties m_DatabaseProperties;

    public DatabasePropertiesWrapper(DatabaseProperties p_DatabaseProperties)
    {
      Precondition.NotNull(p_DatabaseProperties, () => p_DatabaseProperties);

      m_DatabaseProperties = p_DatabaseProperties;
    }

    #region IDatabaseProperties Members

    public int GetIntValue(string p_PropertyName, int p_DefaultValue)
    {
      Precondition.NotEmpty(p_PropertyName, () => p_PropertyName);

      return m_DatabaseProperties.GetIntValue(p_PropertyName, p_DefaultValue);
    }

    public string GetStringValue(string p_PropertyName, string p_DefaultValue)
    {
      Precondition.NotEmpty(p_PropertyName, () => p_PropertyName);

      string value = m_DatabaseProperties[p_PropertyName];

      // Null and empty are both mapped to the default, so a property stored as an empty string
      // reads back as p_DefaultValue: a stored "" with default "x" returns "x".
      return string.IsNullOrEmpty(value) ? p_DefaultValue : value;
    }

    public void SetIntValue(string p_PropertyName, int p_PropertyValue)
    {
      Precondition.NotEmpty(p_PropertyName, () => p_PropertyName);

      m_DatabaseProperties.SetIntValue(p_PropertyName, p_PropertyValue);
    }

    public void SetStringValue(string p_PropertyName, string p_PropertyValue)
    {
      Precondition.NotEmpty(p_PropertyName, () => p_PropertyName);

      m_DatabaseProperties[p_PropertyName] = p_PropertyValue;
    }

    #endregion
  }
}
