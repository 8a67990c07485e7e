using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Utils;
using Aldevel.UI.Components.Dependencies;

namespace Aldevel.UI.Components.SitecoreProperties.PropertyConverters
{
  public class ItemIdToUrlPropertyConverter : ISitecorePropertyConverter
  {
    private readonly IDatabaseWrapper m_DatabaseWrapper;
    private readonly IUrlUtilities m_UrlUtilities;

    public ItemIdToUrlPropertyConverter() : this(StaticComponentsServiceFetcher.GetService<IDatabaseWrapper>(),
                                                 StaticComponentsServiceFetcher.GetService<IUrlUtilities>())
    {
    }

    public ItemIdToUrlPropertyConverter(IDatabaseWrapper p_DatabaseWrapper, IUrlUtilities p_UrlUtilities)
    {
      Precondition.NotNull(p_DatabaseWrapper, () => p_DatabaseWrapper);
      Precondition.NotNull(p_UrlUtilities, () => p_UrlUtilities);

      m_DatabaseWrapper = p_DatabaseWrapper;
      m_UrlUtilities = p_UrlUtilities;
    }

    /// <summary>
    /// Get the item url of the id in Sitecore.
    /// </summary>
    /// <param name="p_Property">The Id of the item being converted.</param>
    /// <returns>The Url of the item with the given Id, or null if the item could not be found.</returns>
    public object Convert(string p_Property)
    {
      // Null is returned for an empty id or a missing item.
      string itemUrl = null;

      if (!string.IsNullOrEmpty(p_Property))
      {
        var item = m_DatabaseWrapper.GetItem(p_Property);
        if (item != null)
        {
          // Builds the link with the default URL options, so every converted id is resolved the
          // same way.
          itemUrl = m_UrlUtilities.GetItemUrl(item, m_UrlUtilities.GetDefaultUrlOptions());
        }
      }

      return itemUrl;
    }
  }
}
