using System;

namespace Aldevel.Framework.Security
{
  /// <summary>
  /// Turns off security checks until disposed.
  /// </summary>
  public interface ISecurityDisabler : IDisposable
  {
  }
}
