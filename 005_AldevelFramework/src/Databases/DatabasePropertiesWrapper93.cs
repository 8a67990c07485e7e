/*
 * Exposes a Sitecore database property store through IDatabaseProperties, checking the store and
 * each property name before passing every read or write straight through to it.
 */
using Aldevel.Framework.CNL;
using Sitecore.Data.Properties;

namespace Aldevel.Framework.Databases
{
  public class DatabasePropertiesWrapper93 : IDatabaseProperties
  {
    /// <summary>
    /// All four accessors delegate to this one store; the wrapper caches nothing, so each read goes
    /// to the store.
    /// </summary>
    private readonly IPropertyStore m_DatabaseProperties;

    public DatabasePropertiesWrapper93(IPropertyStore p_DatabaseProperties)
    {
      Precondition.NotNull(p_DatabaseProperties, () => () => p_DatabaseProperties);

      m_DatabaseProperties = p_DatabaseProperties;
    }

    public int GetIntValue(string p_PropertyName, int p_DefaultValue)
    {
      Precondition.NotEmpty(p_PropertyName, () => () => p_PropertyName);

      return m_DatabaseProperties.GetIntValue(p_PropertyName, p_DefaultValue);
    }

    public string GetStringValue(string p_PropertyName, string p_DefaultValue)
    {
      Precondition.NotEmpty(p_PropertyName, () => () => p_PropertyName);

      return m_DatabaseProperties.GetStringValue(p_PropertyName);
    }

    public void SetIntValue(string p_PropertyName, int p_PropertyValue)
    {
      Precondition.NotEmpty(p_PropertyName, () => () => p_PropertyName);

      m_DatabaseProperties.SetIntValue(p_PropertyName, p_PropertyValue);
    }

    public void SetStringValue(string p_PropertyName, string p_PropertyValue)
    {
      Precondition.NotEmpty(p_PropertyName, () => () => p_PropertyName);

      m_DatabaseProperties.SetStringValue(p_PropertyName, p_PropertyValue);
    }
  }
}
