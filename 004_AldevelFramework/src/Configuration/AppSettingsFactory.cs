/*
 * Returns the application's appSettings section from the .NET configuration system as a name-value
 * collection, behind an interface.
 */
using System.Collections.Specialized;
using System.Configuration;

namespace Aldevel.Framework.Configuration
{
    public class AppSettingsFactory : IAppSettingsFactory
    {
        public NameValueCollection GetSettings()
        {
            return ConfigurationManager.AppSettings;
        }
    }
}
