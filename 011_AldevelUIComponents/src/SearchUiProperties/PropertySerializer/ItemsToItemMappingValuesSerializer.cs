/*
 * Turns a sequence of items into a comma-separated string of their non-blank "Value" fields; null
 * input gives an empty string and any other non-item object throws.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.Items;

namespace Aldevel.UI.Components.SearchUiProperties.PropertySerializer
{
  /// <summary>
  /// Used to serialize a list of items as a comma-separated list of their "Value" field values.
  /// </summary>
  public class ItemsToItemMappingValuesSerializer : IPropertySerializer
  {
    #region IPropertySerializer Members

    public string Serialize(object p_Value)
    {
      string returnValue = "";
      if (p_Value != null)
      {
        IEnumerable<IItem> myList = p_Value as IEnumerable<IItem>;
        if (myList == null)
        {
          // A non-null value of the wrong type is an error rather than an empty result.
          throw new System.InvalidCastException(string.Format("Could not serialize {0} because it is not an IEnumerable<IItem>.", p_Value));
        }
        returnValue = ParseValue(myList);
      }
      return returnValue;
    }

    private string ParseValue(IEnumerable<IItem> p_Items)
    {
      // Null items and blank values are dropped, so items whose values are "a", "" and "b" yield
      // "a,b".
      string[] itemValues = p_Items
        .Where(item => item != null)
        .Select(item => item.GetFieldValue("Value"))
        .Where(itemValue => string.IsNullOrWhiteSpace(itemValue) == false)
        .ToArray();

      if (itemValues.Any() == false)
      {
        return "";
      }

      return string.Join(",", itemValues);
    }
    #endregion
  }
}
