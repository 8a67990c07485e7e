using Aldevel.Framework.Databases;
using Aldevel.UI.Components.Dependencies;
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Components.SitecoreProperties.PropertyConverters
{
  public class ItemIdToItemNamePropertyConverter : ISitecorePropertyConverter
  {
    private readonly IDatabaseWrapper m_DatabaseWrapper;

    public ItemIdToItemNamePropertyConverter() : this(StaticComponentsServiceFetcher.GetService<IDatabaseWrapper>())
    {
    }

    public ItemIdToItemNamePropertyConverter(IDatabaseWrapper p_DatabaseWrapper)
    {
      Precondition.NotNull(p_DatabaseWrapper, () => p_DatabaseWrapper);
      m_DatabaseWrapper = p_DatabaseWrapper;
    }

    /// <summary>
    /// Get the item name of the id in Sitecore.
    /// </summary>
    /// <param name="p_Property">The Id of the item being converted.</param>
    /// <returns>The Name of the item with the given Id, or null if the item could not be found.</returns>
    public object Convert(string p_Property)
    {
      // Null is returned for an empty id and for an id with no matching item. No exception is
      // thrown in either case.
      string itemName = null;

      if (!string.IsNullOrEmpty(p_Property))
      {
        var item = m_DatabaseWrapper.GetItem(p_Property);
        if (item != null)
        {
          itemName = item.Name;
        }
      }

      return itemName;
    }
  }
}
