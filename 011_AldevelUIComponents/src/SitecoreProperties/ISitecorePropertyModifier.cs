namespace Aldevel.UI.Components.SitecoreProperties
{
  /// <summary>
  ///   Modify the value of a readable property after it has been read.<br />
  /// </summary>
  public interface ISitecorePropertyModifier
  {
    /// <summary>
    /// Applied after reading, so it receives the already converted value rather than the raw field
    /// text.
    /// </summary>
    object Modify(object p_Property);
  }
}
