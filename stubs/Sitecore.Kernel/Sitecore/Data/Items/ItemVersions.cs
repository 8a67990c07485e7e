// Stand-in for the host's Sitecore.Data.Items.ItemVersions: the versions of an item in its language.
using System.Linq;

namespace Sitecore.Data.Items
{
    public class ItemVersions
    {
        private readonly Item m_Item;

        public ItemVersions(Item item)
        {
            m_Item = item;
        }

        public int Count => m_Item.VersionNumbers.Count;

        public Version[] GetVersionNumbers() => m_Item.VersionNumbers.Select(number => new Version(number)).ToArray();

        public bool IsLatestVersion() => Count == 0 || m_Item.Version.Number == m_Item.VersionNumbers.Max();

        public Item GetLatestVersion() => m_Item.Database?.GetItem(m_Item.ID, m_Item.Language);

        public Item AddVersion() => m_Item.AddVersion();
    }
}
