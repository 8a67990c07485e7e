/*
 * Builds a DeviceSwitcherWrapper from a device ID and a database wrapper, after Precondition null
 * checks on both arguments.
 */
using Aldevel.Framework.CNL;
using Sitecore.Data;

namespace Aldevel.Framework.Devices
{
  public class DeviceSwitcherFactory : IDeviceSwitcherFactory
  {
    public IDeviceSwitcher CreateDeviceSwitcher(ID p_Id, Databases.IDatabaseWrapper p_DatabaseWrapper)
    {
      Precondition.NotNull(p_Id, () => p_Id);
      Precondition.NotNull(p_DatabaseWrapper, () => p_DatabaseWrapper);

      return new DeviceSwitcherWrapper(p_Id, p_DatabaseWrapper);
    }
  }
}
