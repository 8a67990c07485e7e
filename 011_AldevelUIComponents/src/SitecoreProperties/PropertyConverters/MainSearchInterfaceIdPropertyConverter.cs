using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.UI.Components.Dependencies;

namespace Aldevel.UI.Components.SitecoreProperties.PropertyConverters
{
  public class MainSearchInterfaceIdPropertyConverter : ISitecorePropertyConverter
  {
    private readonly IDatabaseWrapper m_DatabaseWrapper;

    public MainSearchInterfaceIdPropertyConverter() : this (StaticComponentsServiceFetcher.GetService<IDatabaseWrapper>())
    {
    }

    internal MainSearchInterfaceIdPropertyConverter(IDatabaseWrapper p_DatabaseWrapper)
    {
      Precondition.NotNull(p_DatabaseWrapper, () => p_DatabaseWrapper);

      m_DatabaseWrapper = p_DatabaseWrapper;
    }

    /// <summary>
    /// Converts the search page ID to the corresponding item ID.
    /// </summary>
    /// <param name="p_Property">The ID of the search page item.</param>
    /// <returns>The value of the ItemId field of that item, or null if it is empty.</returns>
    public object Convert(string p_Property)
    {
      string itemId = null;

      string baseId = GetBaseIdFieldForItemId(p_Property);
      // Normalizes an empty ItemId field, or a missing item, from "" to null.
      if (!string.IsNullOrEmpty(baseId))
      {
        itemId = baseId;
      }

      return itemId;
    }

    private string GetBaseIdFieldForItemId(string p_ItemId)
    {
      // Starts from "" so that the caller can use a single emptiness check for every failure case.
      string returnValue = "";

      if (!string.IsNullOrEmpty(p_ItemId))
      {
        var item = m_DatabaseWrapper.GetItem(p_ItemId);
        if (item != null)
        {
          returnValue = item.GetFieldValue("ItemId");
        }
      }
      return returnValue;
    }
  }
}
