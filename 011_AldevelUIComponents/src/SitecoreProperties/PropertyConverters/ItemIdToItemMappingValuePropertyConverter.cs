/*
 * Maps an item ID to the item's "Value" field, converted to T. Convert fetches the item through
 * the database wrapper and, if the field is non-empty, converts the text with
 * System.Convert.ChangeType. For a nullable T the conversion targets the underlying type, because
 * ChangeType cannot target Nullable<> directly.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.UI.Components.Dependencies;
using System;

namespace Aldevel.UI.Components.SitecoreProperties.PropertyConverters
{
  public class ItemIdToItemMappingValuePropertyConverter<T> : ISitecorePropertyConverter
  {
    private readonly IDatabaseWrapper m_DatabaseWrapper;
    private readonly Lazy<bool> m_IsNullableType;
    private readonly Lazy<Type> m_UnderlyingType;

    public ItemIdToItemMappingValuePropertyConverter() : 
      this(StaticComponentsServiceFetcher.GetService<IDatabaseWrapper>())
    {
    }

    public ItemIdToItemMappingValuePropertyConverter(IDatabaseWrapper p_DatabaseWrapper)
    {
      Precondition.NotNull(p_DatabaseWrapper, () => p_DatabaseWrapper);

      m_DatabaseWrapper = p_DatabaseWrapper;
      // Nullable.GetUnderlyingType returns null when T is not Nullable<>, so for T = int? this is
      // int, and for T = int it is null.
      m_UnderlyingType = new Lazy<Type>(() => Nullable.GetUnderlyingType(typeof(T)));
      m_IsNullableType = new Lazy<bool>(() => m_UnderlyingType.Value != null);
    }

    /// <summary>
    /// Get the value of the id in Sitecore.
    /// </summary>
    /// <param name="p_Property">The Id of the item being converted.</param>
    /// <returns>The user-friendly Value of the item with the given Id, or the default value if the item could not be found.</returns>
    public object Convert(string p_Property)
    {
      // This is the result for an empty ID, a missing item or an empty field: null for a nullable
      // T, and default(T) otherwise (0 for int).
      var returnValue = GetDefaultValue();
      if (!string.IsNullOrEmpty(p_Property))
      {
        string itemValue = GetListItemValue(p_Property);
        if (!string.IsNullOrEmpty(itemValue))
        {
          returnValue = ConvertToAppropriateType(itemValue);
        }
      }

      return returnValue;
    }

    private string GetListItemValue(string p_ItemId)
    {
      string returnValue = "";

      var item = m_DatabaseWrapper.GetItem(p_ItemId);
      if (item != null)
      {
        returnValue = item.GetFieldValue("Value");
      }

      return returnValue;
    }

    private object ConvertToAppropriateType(string p_Value)
    {
      // Throws if the text does not fit the target type, for example "abc" with T = int; the
      // exception is not caught here.
      return System.Convert.ChangeType(p_Value, GetConvertionType());
    }

    private object GetDefaultValue()
    {
      return m_IsNullableType.Value ? null : (object) default(T);
    }

    private Type GetConvertionType()
    {
      return m_IsNullableType.Value ? m_UnderlyingType.Value : typeof(T);
    }
  }
}
