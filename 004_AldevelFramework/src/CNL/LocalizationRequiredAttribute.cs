using System;

namespace Aldevel.Framework.CNL
{
  /// <summary>
  /// Indicates whether the marked element should be localized or not.
  /// </summary>
  [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
  public sealed class LocalizationRequiredAttribute : Attribute
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="LocalizationRequiredAttribute"/> class.
    /// </summary>
    /// <param name="required"><c>true</c> if a element should be localized; otherwise, <c>false</c>.</param>
    public LocalizationRequiredAttribute(bool required)
    {
      Required = required;
    }

    /// <value><c>true</c> if a element should be localized; otherwise, <c>false</c>.</value>
    public bool Required { get; set; }

    /// <returns>True if the attribute instance equals to current object.</returns>
    public override bool Equals(object obj)
    {
      // Two instances are equal only when both are this attribute type and carry the same Required
      // value.
      LocalizationRequiredAttribute attribute = obj as LocalizationRequiredAttribute;
      return attribute != null && Equals(attribute.Required, Required);
    }

    /// <returns>The type hash code.</returns>
    public override int GetHashCode()
    {
      // Equals compares only Required, but the hash comes from the base Attribute implementation.
      return base.GetHashCode();
    }
  }
}
