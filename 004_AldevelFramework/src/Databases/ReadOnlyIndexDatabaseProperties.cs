/*
 * Wraps another IIndexDatabaseProperties so that reads pass through while writes are dropped. The
 * index name, the property store and every getter forward to the wrapped instance unchanged. Each
 * of the six setter overloads, with or without the duplicate flag, only writes a debug line naming
 * the property. None of them stores the value or throws.
 */
using System;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Sitecore.ContentSearch.Maintenance;

namespace Aldevel.Framework.Databases
{
  public class ReadOnlyIndexDatabaseProperties : IIndexDatabaseProperties
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    private readonly IIndexDatabaseProperties m_IndexDatabaseProperties;

    #region IIndexDatabaseProperties Members

    public string IndexName
    {
      get
      {
        return m_IndexDatabaseProperties.IndexName;
      }
    }

    /// <summary>
    /// The store is handed out as is, so calls made on it directly are not intercepted by this
    /// class.
    /// </summary>
    public IIndexPropertyStore PropertyStore
    {
      get
      {
        return m_IndexDatabaseProperties.PropertyStore;
      }
    }

    public DateTime GetDateValue(string p_PropertyName)
    {
      return m_IndexDatabaseProperties.GetDateValue(p_PropertyName);
    }

    public int GetIntValue(string p_PropertyName, int p_DefaultValue)
    {
      return m_IndexDatabaseProperties.GetIntValue(p_PropertyName, p_DefaultValue);
    }

    public string GetStringValue(string p_PropertyName)
    {
      return m_IndexDatabaseProperties.GetStringValue(p_PropertyName);
    }

    /// <summary>
    /// The value and duplicate flag are ignored; a later GetDateValue returns whatever the wrapped
    /// instance already held.
    /// </summary>
    public void SetDateValue(string p_PropertyName, DateTime p_PropertyValue)
    {
      LogDebugInformation(p_PropertyName);
    }

    public void SetDateValue(string p_PropertyName, DateTime p_PropertyValue, bool p_DuplicateInPropertyStore)
    {
      LogDebugInformation(p_PropertyName);
    }

    public void SetIntValue(string p_PropertyName, int p_PropertyValue)
    {
      LogDebugInformation(p_PropertyName);
    }

    public void SetIntValue(string p_PropertyName, int p_PropertyValue, bool p_DuplicateInPropertyStore)
    {
      LogDebugInformation(p_PropertyName);
    }

    public void SetStringValue(string p_PropertyName, string p_PropertyValue)
    {
      LogDebugInformation(p_PropertyName);
    }

    public void SetStringValue(string p_PropertyName, string p_PropertyValue, bool p_DuplicateInPropertyStore)
    {
      LogDebugInformation(p_PropertyName);
    }

    #endregion

    public ReadOnlyIndexDatabaseProperties(IIndexDatabaseProperties p_IndexDatabaseProperties)
    {
      Precondition.NotNull(p_IndexDatabaseProperties, () => p_IndexDatabaseProperties);

      m_IndexDatabaseProperties = p_IndexDatabaseProperties;
    }

    private void LogDebugInformation(string p_PropertyName)
    {
      // Only the name is logged, never the discarded value; a null name concatenates as empty
      // text.
      s_Logger.Debug("Trying to set the property " + p_PropertyName + ", but the database properties is read-only.");
    }
  }
}
