using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Devices;
using Aldevel.Framework.Items;
using Aldevel.Framework.Utils;
using Sitecore.Data;

namespace Aldevel.UI.Components.ExperienceEditor.Helpers
{
  /// <summary>
  /// Class PlaceholderItemFetcher.
  /// Default implementation of <see cref="IPlaceholderItemFetcher" />
  /// </summary>
  /// <seealso cref="Aldevel.UI.Components.ExperienceEditor.Helpers.IPlaceholderItemFetcher" />
  public class PlaceholderItemFetcher : IPlaceholderItemFetcher
  {
    /// <summary>
    /// The _device switcher factory
    /// </summary>
    private readonly IDeviceSwitcherFactory m_DeviceSwitcherFactory;

    /// <summary>
    /// The _client page context
    /// </summary>
    private readonly IClientPageContext m_ClientPageContext;

    /// <summary>
    /// Initializes a new instance of the <see cref="PlaceholderItemFetcher" /> class.
    /// </summary>
    /// <param name="p_DeviceSwitcherFactory">The p device switcher factory.</param>
    /// <param name="p_ClientPageContext">The p client page context.</param>
    public PlaceholderItemFetcher(IDeviceSwitcherFactory p_DeviceSwitcherFactory, IClientPageContext p_ClientPageContext)
    {
      // The fetcher cannot work without both collaborators, so a missing one fails here at
      // construction rather than at the first lookup.
      Precondition.NotNull(p_DeviceSwitcherFactory, () => p_DeviceSwitcherFactory);
      Precondition.NotNull(p_ClientPageContext, () => p_ClientPageContext);

      m_DeviceSwitcherFactory = p_DeviceSwitcherFactory;
      m_ClientPageContext = p_ClientPageContext;
    }

    /// <summary>
    /// Gets the placeholder item.
    /// </summary>
    /// <param name="p_PlaceholderKey">The p placeholder key.</param>
    /// <param name="p_DatabaseWrapper">The p database wrapper.</param>
    /// <param name="p_LayoutDefinition">The p layout definition.</param>
    /// <param name="p_DeviceId">The p device identifier.</param>
    /// <returns>IItem.</returns>
    public IItem GetPlaceholderItem(string p_PlaceholderKey, IDatabaseWrapper p_DatabaseWrapper, string p_LayoutDefinition, ID p_DeviceId)
    {
      Precondition.NotEmpty(p_PlaceholderKey, () => p_PlaceholderKey);
      Precondition.NotNull(p_DatabaseWrapper, () => p_DatabaseWrapper);
      Precondition.NotEmpty(p_LayoutDefinition, () => p_LayoutDefinition);

      // With no device given, the lookup runs against whatever device is already current, and no
      // switch is made.
      if (ID.IsNullOrEmpty(p_DeviceId))
      {
        return m_ClientPageContext.GetPlaceholderItem(p_PlaceholderKey, p_DatabaseWrapper, p_LayoutDefinition);
      }

      // The switcher is disposed when the block ends, so the device switch lasts only for this one
      // lookup, even if the lookup throws.
      using (m_DeviceSwitcherFactory.CreateDeviceSwitcher(p_DeviceId, p_DatabaseWrapper))
      {
        return m_ClientPageContext.GetPlaceholderItem(p_PlaceholderKey, p_DatabaseWrapper, p_LayoutDefinition);
      }
    }
  }
}
