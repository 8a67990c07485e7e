/*
 * Resolves the database named by a setting through a factory and returns that database's
 * properties store, logging which name it uses. The public parameterless constructor wires in
 * concrete settings and factory wrappers; the internal one takes both as dependencies and passes
 * each to Precondition.NotNull.
 */
using System;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;

namespace Aldevel.Framework.Databases
{
  public class DatabasePropertiesFactory : IDatabasePropertiesFactory
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    private readonly IAldevelSettings m_AldevelSettings;
    private readonly ISitecoreFactory m_SitecoreFactory;

    public DatabasePropertiesFactory()
      : this(new AldevelSettings(new SettingsWrapper()), new SitecoreFactoryWrapper())
    {
    }

    internal DatabasePropertiesFactory(IAldevelSettings p_AldevelSettings, ISitecoreFactory p_SitecoreFactory)
    {
      Precondition.NotNull(p_AldevelSettings, () => p_AldevelSettings);
      Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);

      m_AldevelSettings = p_AldevelSettings;
      m_SitecoreFactory = p_SitecoreFactory;
    }

    public IDatabaseProperties GetCommonDatabaseProperties()
    {
      s_Logger.Debug("Using database \"" + m_AldevelSettings.DatabasePropertyName + "\" for the DatabaseProperties.");

      try
      {
        return m_SitecoreFactory.GetDatabase(m_AldevelSettings.DatabasePropertyName).Properties;
      }
      catch (InvalidOperationException)
      {
        s_Logger.Error("Could not find the \"" + m_AldevelSettings.DatabasePropertyName + "\" database. You can specify the database to use for the DatabaseProperties by using the \"Aldevel.Framework.DatabasePropertyName\" setting.");
        // A failed lookup is logged with the setting name to change. The bare throw then rethrows
        // it, so the caller still gets the original InvalidOperationException with its stack
        // trace.
        throw;
      }
    }
  }
}
