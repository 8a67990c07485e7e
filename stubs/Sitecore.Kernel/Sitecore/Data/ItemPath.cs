// Stand-in for the host's Sitecore.Data.ItemPath: the paths of an item, built from its parents' names.
using System;

namespace Sitecore.Data
{
    public class ItemPath
    {
        private const string CONTENT_ROOT = "/sitecore/content";
        private const string MEDIA_ROOT = "/sitecore/media library";
        private readonly Items.Item m_Item;

        public ItemPath(Items.Item item)
        {
            m_Item = item;
        }

        public string FullPath
        {
            get
            {
                var path = "";
                var seen = 0;
                for (var item = m_Item; item != null && seen++ < 1000; item = item.ParentID.IsNull ? null : item.Parent)
                {
                    path = "/" + item.Name + path;
                }
                return path;
            }
        }

        public string Path => FullPath;

        public string ParentPath => m_Item.Parent?.Paths.FullPath ?? "";

        public string LongID
        {
            get
            {
                var parent = m_Item.ParentID.IsNull ? null : m_Item.Parent;
                return (parent == null ? "" : parent.Paths.LongID) + "/" + m_Item.ID;
            }
        }

        public bool IsContentItem => IsUnder(CONTENT_ROOT);

        public bool IsMediaItem => IsUnder(MEDIA_ROOT);

        public bool IsMasterPart => IsUnder("/sitecore/templates/branches");

        public bool IsFullyQualified => FullPath.StartsWith("/sitecore", StringComparison.OrdinalIgnoreCase);

        public string ContentPath => IsContentItem ? FullPath.Substring(CONTENT_ROOT.Length) : FullPath;

        public string MediaPath => IsMediaItem ? FullPath.Substring(MEDIA_ROOT.Length) : "";

        private bool IsUnder(string root) => FullPath.StartsWith(root + "/", StringComparison.OrdinalIgnoreCase);
    }
}
