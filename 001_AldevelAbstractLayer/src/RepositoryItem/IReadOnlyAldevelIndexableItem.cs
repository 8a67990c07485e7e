namespace Aldevel.AbstractLayer.RepositoryItem
{
    using Aldevel.AbstractLayer.Security;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Defines a <see cref="IReadOnlyAldevelIndexableItem"/>.
    /// </summary>
    public interface IReadOnlyAldevelIndexableItem
    {
        /// <summary>
        /// Gets the binary data of the deleted item.
        /// </summary>
        byte[] BinaryData { get; }

        /// <summary>
        /// Gets the media type of the binary data.
        /// </summary>
        string BinaryDataMimeType { get; }

        /// <summary>
        /// Gets the path to the binary data.
        /// </summary>
        string BinaryDataPath { get; }

        /// <summary>
        /// Gets a value indicating the URI to the item.
        /// It is supposed to be the same as the clickable uri of the derived <see cref="AldevelIndexableItem"/>.
        /// </summary>
        string ClickableUri { get; }

        /// <summary>
        /// Gets the type of item we are pushing to the index.
        /// </summary>
        string ContentType { get; }

        /// <summary>
        /// Gets the name of the file associated with the downloaded data.
        /// </summary>
        string FileName { get; }

        /// <summary>
        /// Gets a value indicating whether this item has subitem or not)
        /// </summary>
        bool HasSubItems { get; }

        /// <summary>
        /// Gets the ID of the item.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets a value indicating whether this item has be deleted.
        /// </summary>
        bool IsDeletedItem { get; }

        /// <summary>
        /// Gets a value indicating whether this item is an audio file.
        /// </summary>
        bool IsAudio { get; }

        /// <summary>
        /// Gets a value indicating whether this item is an image file or not.
        /// </summary>
        bool IsImage { get; }
        
        /// <summary>
        /// Gets a value indicating whether this item is an rss feed or not.
        /// </summary>
        bool IsRssFeed { get; }

        /// <summary>
        /// Gets a value indicating whether this item is a video file.
        /// </summary>
        bool IsVideo { get; }

        /// <summary>
        /// Gets a value indicating whether this item is an xml file/stream or not.
        /// </summary>
        bool IsXml { get; }
        
        /// <summary>
        /// Gets the metadata values/data of this item.
        /// </summary>
        Dictionary<string, object> Metadata { get; }

        /// <summary>
        /// Gets the last modified date of this item.
        /// </summary>
        DateTime ModifiedDate { get; }

        /// <summary>
        /// Gets a value indicating whether the binary data of this item must be downloaded.
        /// </summary>
        /// <remarks>
        /// This property purpose is to let the crawler know it is necessary to feed the binary data
        /// of this item (can be used for instance to request not to download xml item, since the item
        /// metadata values/data already contain the xml of the item).
        /// </remarks>
        bool MustDownloadBinaryData { get; }

        /// <summary>
        /// Gets the parent item of this item.
        /// </summary>
        AldevelIndexableItem Parent { get; }

        /// <summary>
        /// Gets the ID of the parent of this item.
        /// </summary>
        string ParentId { get; }

        /// <summary>
        /// Gets the path to the item.
        /// </summary>
        string Path { get; }

        /// <summary>
        /// Gets the hierarchy of permissions of this item.
        /// </summary>
        AccessRulesHierarchy Permissions { get; }
        
        /// <summary>
        /// Gets the path to the item that will be displayed to the end user when consuming it.
        /// </summary>
        string PrintablePath { get; }

        /// <summary>
        /// Gets the title of the item.
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Gets the ID of the item.
        /// </summary>
        string UniqueId { get; }

        /// <summary>
        /// Gets the URI of the item.
        /// </summary>
        string Uri { get; }
    }
}
