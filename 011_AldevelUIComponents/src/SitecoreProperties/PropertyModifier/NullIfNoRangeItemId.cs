using Aldevel.Framework.Utils;

namespace Aldevel.UI.Components.SitecoreProperties.PropertyModifier
{
  /// <summary>
  /// The default Sitecore/Aldevel property is a drop down with NoRange as an option.  
  /// This is not a valid value on publish, it should be null.
  /// </summary>
  public class NullIfNoRangeItemId : ISitecorePropertyModifier
  {
    /// <summary>
    /// Checks to see if the property's value is Date Range's NoRange default value, and returns null if so.
    /// </summary>
    /// <param name="p_Property">The property to be modified. Should be NoRange or NoDateRange.</param>
    /// <returns>Returns null if the property given is No Range, else it returns the passed in property.</returns>
    public object Modify(object p_Property)
    {
      // Non-string values, including null, are never treated as NoRange and pass through
      // unchanged.
      bool noRange = (p_Property is string) && IsNoRangeId((string)p_Property);

      if (noRange)
      {
        return null;
      }
      else
      {
        return p_Property;
      }
    }

    private bool IsNoRangeId(string p_Property)
    {
      // Matching ignores case, so "norange" and "NODATERANGE" also become null.
      return
        "NoRange".EqualsIgnoreCase(p_Property)
        ||
        "NoDateRange".EqualsIgnoreCase(p_Property);
    }
  }
}
