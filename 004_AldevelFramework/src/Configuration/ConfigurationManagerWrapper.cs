using System.Configuration;

namespace Aldevel.Framework.Configuration
{
  /// <summary>
  /// This class is an implementation of <see cref="IConfigurationManager"/> which wraps <see cref="ConfigurationManager" />.
  /// </summary>
  public class ConfigurationManagerWrapper : IConfigurationManager
  {
    /// <summary>
    ///  Override for <see cref="IConfigurationManager.GetConnectionStringSettingsCollection" />
    /// </summary>
    /// <returns>An instance containing connection string settings objects for every connection string in the configuration file. </returns>
    public ConnectionStringSettingsCollection GetConnectionStringSettingsCollection()
    {
      // Returns the live collection of the application's configuration file, so callers see
      // whatever that file defines.
      return ConfigurationManager.ConnectionStrings;
    }
  }
}
