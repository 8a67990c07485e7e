using System;

namespace Aldevel.Framework.Devices
{
  /// <summary>
  /// Makes a device the current one until disposed.
  /// </summary>
  public interface IDeviceSwitcher : IDisposable
  {
  }
}
