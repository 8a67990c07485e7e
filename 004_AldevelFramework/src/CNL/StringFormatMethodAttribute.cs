using System;

namespace Aldevel.Framework.CNL
{
  /// <summary>
  /// Indicates that the marked method builds string by format pattern and (optional) arguments. 
  /// Parameter, which contains format string, should be given in constructor. The format string 
  /// should be in <see cref="string.Format(System.IFormatProvider,string,object[])"/>-like form.
  /// </summary>
  /// <example><code>
  /// [StringFormatMethodAttribute("message")]
  /// public void ShowError(string message, params object[] args) { /* do something */ }
  /// public void Foo() {
  ///   ShowError("Failed: {0}"); // warning: Non-existing argument in format string
  /// }
  /// </code></example>
  [AttributeUsage(
    AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
  public sealed class StringFormatMethodAttribute : Attribute
  {
    /// <param name="formatParameterName">
    /// Specifies which parameter of an annotated method should be treated as format-string
    /// </param>
    public StringFormatMethodAttribute(string formatParameterName)
    {
      // The name is stored as given and never checked against the method's parameters. The private
      // setter fixes it after construction.
      FormatParameterName = formatParameterName;
    }

    /// <summary>
    /// Gets format parameter name.
    /// </summary>
    public string FormatParameterName { get; private set; }
  }
}
