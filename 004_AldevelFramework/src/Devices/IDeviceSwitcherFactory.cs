/*
 * Creates an IDeviceSwitcher for an ID within a given database wrapper.
 */
using Sitecore.Data;
using Aldevel.Framework.Databases;

namespace Aldevel.Framework.Devices
{
    public interface IDeviceSwitcherFactory
    {
        IDeviceSwitcher CreateDeviceSwitcher(ID p_Id, IDatabaseWrapper p_DatabaseWrapper);
    }
}
