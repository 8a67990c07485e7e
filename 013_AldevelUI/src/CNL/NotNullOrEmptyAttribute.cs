using System;

namespace Aldevel.UI.CNL
{
  /// <summary>
  /// Marks a string parameter that must be neither null nor empty.
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class NotNullOrEmptyAttribute : Attribute
  {
  }
}
