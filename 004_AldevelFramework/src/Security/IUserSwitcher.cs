using System;

namespace Aldevel.Framework.Security
{
  /// <summary>
  /// Makes a user the context user until disposed.
  /// </summary>
  public interface IUserSwitcher : IDisposable
  {
  }
}
