/*
 * Exposes Sitecore's DeviceSwitcher as IDeviceSwitcher. The ID constructor reads SitecoreDatabase
 * from the wrapper, so a null wrapper throws before the base constructor runs.
 */
using Aldevel.Framework.Databases;
using Sitecore.Data;
using Sitecore.Data.Items;

namespace Aldevel.Framework.Devices
{
  public class DeviceSwitcherWrapper : DeviceSwitcher, IDeviceSwitcher
  {
    public DeviceSwitcherWrapper(DeviceItem p_DeviceItem)
      : base(p_DeviceItem)
    {
    }

    public DeviceSwitcherWrapper(ID p_DeviceId, IDatabaseWrapper p_DatabaseWrapper)
      : base(p_DeviceId, p_DatabaseWrapper.SitecoreDatabase)
    {
    }
  }
}
