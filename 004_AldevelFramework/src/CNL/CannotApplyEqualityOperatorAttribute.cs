using System;

namespace Aldevel.Framework.CNL
{
  /// <summary>
  /// Indicates that the marked type has no equality operator.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, AllowMultiple = false, Inherited = true)]
  public sealed class CannotApplyEqualityOperatorAttribute : Attribute
  {}
}
