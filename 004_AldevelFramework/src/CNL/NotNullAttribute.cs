using System;

namespace Aldevel.Framework.CNL
{
  /// <summary>
  /// Indicates that the value of marked element could never be <c>null</c>.
  /// </summary>
  /// <example><code>
  /// [NotNull] public object Foo() {
  ///   return null;     // Warning: Possible 'null' assignment
  /// }    
  /// </code></example>
  [AttributeUsage(
    AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | 
    AttributeTargets.Parameter | AttributeTargets.Delegate,
    AllowMultiple = false, Inherited = true)]
  public sealed class NotNullAttribute : Attribute
  {
  }
}
