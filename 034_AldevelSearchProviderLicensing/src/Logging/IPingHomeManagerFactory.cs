/*
 * Declares a factory that returns an IPingHomeManager for a given IIndexDatabaseProperties.
 */
#region
using Aldevel.Framework.Databases;
#endregion

namespace Aldevel.SearchProvider.Licensing.Logging
{
    public interface IPingHomeManagerFactory
    {
        IPingHomeManager GetPingHomeManager(IIndexDatabaseProperties p_IndexDatabaseProperties);
    }
}
