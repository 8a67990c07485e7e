using System;

namespace Aldevel.Framework.Sites
{
  /// <summary>
  /// Makes a site the current one until disposed.
  /// </summary>
  public interface ISiteContextSwitcher : IDisposable
  {
  }
}
