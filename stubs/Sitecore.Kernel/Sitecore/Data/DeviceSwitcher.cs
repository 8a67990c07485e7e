// Stand-in for the host's Sitecore.Data.DeviceSwitcher: makes a device the context device of this thread until disposed.
using System;
using Sitecore.Data.Items;

namespace Sitecore.Data
{
    public class DeviceSwitcher : IDisposable
    {
        [ThreadStatic]
        private static DeviceItem s_CurrentValue;

        private readonly DeviceItem m_Previous;

        public DeviceSwitcher(DeviceItem device)
        {
            m_Previous = s_CurrentValue;
            s_CurrentValue = device;
        }

        public DeviceSwitcher(ID deviceId, Database database)
            : this(new DeviceItem(database.GetItem(deviceId)))
        {
        }

        public static DeviceItem CurrentValue => s_CurrentValue;

        public void Dispose()
        {
            s_CurrentValue = m_Previous;
        }
    }
}
