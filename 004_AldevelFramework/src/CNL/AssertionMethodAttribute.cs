using System;

namespace Aldevel.Framework.CNL
{
  /// <summary>
  /// Indicates that method is assertion method, e.i. it can be used with 
  /// "Debug.Assert" method for example.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
  public sealed class AssertionMethodAttribute : Attribute
  {
  }
}
