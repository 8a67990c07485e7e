// Stand-in for the host's resources of a database (its devices).
namespace Sitecore.Data
{
    public class DatabaseResources
    {
        public DatabaseResources(Database database)
        {
            Devices = new DeviceRecords(database);
        }

        public DeviceRecords Devices { get; }
    }
}
