using Aldevel.Framework.Utils;

namespace Aldevel.UI.Components.SearchUiProperties.PropertySerializer
{
  /// <summary>
  /// Used to serialize a string field as a valid field name, i.e. with an '@' at the start if it doesn't have one.
  /// </summary>
  public class FieldNameSerializer : IPropertySerializer
  {
    #region IPropertySerializer Members

    public string Serialize(object p_Value)
    {
      string returnValue = "";
      string fieldValue = p_Value as string;
      // Null, non-string, empty and whitespace-only values all give an empty string and never a
      // bare "@".
      if (fieldValue != null && string.IsNullOrWhiteSpace(fieldValue) == false)
      {
        // A name already starting with "@" is kept as is, so "@title" and "title" both give
        // "@title".
        returnValue = StringUtilities.EnsureStartsWith(fieldValue, "@");
      }

      return returnValue;
    }

    #endregion
  }
}
