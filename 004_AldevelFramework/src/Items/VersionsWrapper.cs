/*
 * Wraps an item's version collection. It reports whether any version exists and whether the item
 * is the latest, and returns the latest version as a new ItemWrapper.
 */
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Items
{
    using Sitecore.Data.Items;

    public class VersionsWrapper : IVersions
    {
        private readonly ItemVersions m_ItemVersions;

        public bool HasVersion()
        {
            // A count of 0 means the item has no version, which gives false.
            return m_ItemVersions.Count > 0;
        }

        public bool IsLatestVersion()
        {
            return m_ItemVersions.IsLatestVersion();
        }

        public IItem GetLatestVersion()
        {
            Item latestVersion = m_ItemVersions.GetLatestVersion();
            return latestVersion == null ? null : new ItemWrapper(latestVersion);
        }

        public VersionsWrapper(ItemVersions p_ItemVersions)
        {
            Precondition.NotNull(p_ItemVersions, () => () => p_ItemVersions);
            m_ItemVersions = p_ItemVersions;            
        }
    }
}
