/*
 * Returns the System.Configuration connection string settings collection behind an interface.
 */
using System.Configuration;

namespace Aldevel.Framework.Configuration
{
    public interface IConfigurationManager
    {
        ConnectionStringSettingsCollection GetConnectionStringSettingsCollection();
    }
}
