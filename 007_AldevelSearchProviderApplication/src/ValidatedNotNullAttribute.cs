namespace System.Diagnostics.CodeAnalysis
{
  /// <summary>
  /// Tells code analysis that the parameter it marks is checked for null by the method.
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter)]
  internal sealed class ValidatedNotNullAttribute : Attribute
  {
  }
}
