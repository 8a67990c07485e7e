// Stand-in for the host's Sitecore.Data.Items.MediaItem: an item under the media library; its content is the "Blob" field (base64) or the file at "File Path".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Sitecore.Data.Items
{
    public class MediaItem
    {
        public MediaItem(Item innerItem)
        {
            InnerItem = innerItem;
        }

        public Item InnerItem { get; }

        public ID ID => InnerItem.ID;

        public string Name => InnerItem.Name;

        public string Alt => InnerItem["Alt"];

        public string Title => InnerItem["Title"];

        public string Description => InnerItem["Description"];

        public string Extension => InnerItem["Extension"];

        public string MimeType => InnerItem["Mime Type"];

        public string FilePath => InnerItem["File Path"];

        public bool FileBased => !string.IsNullOrEmpty(FilePath);

        public string MediaPath => InnerItem.Paths.MediaPath;

        public long Size => long.TryParse(InnerItem["Size"], out var size) ? size : 0;

        public Stream GetMediaStream()
        {
            if (FileBased)
            {
                return File.Exists(FilePath) ? File.OpenRead(FilePath) : null;
            }
            // In this stub the "Blob" field's own text is decoded as base64, whereas in Sitecore
            // that field holds the ID of a blob kept in the database's blob storage, and the
            // stream is read from there.
            var blob = InnerItem["Blob"];
            return string.IsNullOrEmpty(blob) ? null : new MemoryStream(Convert.FromBase64String(blob));
        }

        /// <summary>The item's own (non-standard) field values by field name.</summary>
        public IDictionary<string, string> GetMetaData()
        {
            return InnerItem.Fields
                .Where(field => field.Name.Length > 0 && !field.Name.StartsWith("__") && field.Name != "Blob")
                .GroupBy(field => field.Name)
                .ToDictionary(group => group.Key, group => group.First().Value);
        }

        public static implicit operator MediaItem(Item item) => item == null ? null : new MediaItem(item);
    }
}
