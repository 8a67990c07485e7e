using System.Web.UI;

namespace Aldevel.UI.Controls.CustomFields
{
  /// <summary>
  /// Interface to allow fields to be hidden on the Sitecore editor.
  /// The fields' controls need to implement this interface so DependentFields can use it to hide them if needed
  /// </summary>
  public interface IHideDependentField
  {
    /// <summary>
    /// Details the class of the element to hide.
    /// </summary>
    string Class { get; set; }

    /// <summary>
    /// Gets the attribute collection.
    /// </summary>
    /// <value>The attributes.</value>
    AttributeCollection Attributes { get; }
  }
}
