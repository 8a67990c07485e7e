// Stand-in for the host's device records of a database: the items below /sitecore/layout/Devices.
using System.Linq;
using Sitecore.Data.Items;

namespace Sitecore.Data
{
    public class DeviceRecords
    {
        private readonly Database m_Database;

        public DeviceRecords(Database database)
        {
            m_Database = database;
        }

        public DeviceItem[] GetAll()
        {
            var root = m_Database.GetItem("/sitecore/layout/Devices");
            return root == null ? new DeviceItem[0] : root.GetChildren().Select(item => new DeviceItem(item)).ToArray();
        }
    }
}
