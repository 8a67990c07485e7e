/*
 * Carries one item through the web service as a plain serializable data object. Flat properties
 * hold its identity, version, language and state, and nested classes group appearance, help,
 * paths, publishing, runtime settings, statistics and media details. Fields holds its typed field
 * values. Nothing here computes or checks anything: whatever fills the object decides which parts
 * are set, and every reference-typed part stays null until then.
 */
using System;
using Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService
{
    /// <summary>
    /// An item as the web service returns it: its identity, versions and languages, and, when read
    /// in full, its settings, typed fields and media data.
    /// </summary>
    [Serializable]
    public class SitecoreWebServiceItem
    {
        public string DisplayName { get; set; }
        public bool Empty { get; set; }
        public string FriendlyUrl { get; set; }
        public bool HasChildren { get; set; }
        public bool HasLayout { get; set; }
        /// <summary>
        /// Identifiers such as ID, ParentID, TemplateID and OriginatorId are kept as plain strings,
        /// so nothing here checks their format.
        /// </summary>
        public string ID { get; set; }
        public bool IsLatestVersion { get; set; }
        public bool IsPublished { get; set; }
        public string Language { get; set; }
        public string[] Languages { get; set; }
        public string Locking { get; set; }
        public bool Modified { get; set; }
        public string Name { get; set; }
        public string OriginatorId { get; set; }
        public string ParentID { get; set; }
        public string TemplateID { get; set; }
        public string TemplateName { get; set; }
        public string Uri { get; set; }
        public int Version { get; set; }
        /// <summary>
        /// Versions and Languages are arrays that stay null, not empty, until set, so readers must
        /// check them before iterating.
        /// </summary>
        public int[] Versions { get; set; }
        public string WorkflowState { get; set; }
        public ItemAppearance Appearance { get; set; }
        public ItemHelp Help { get; set; }
        public ItemPath Paths { get; set; }
        public ItemPublishing Publishing { get; set; }
        public ItemRuntimeSettings RuntimeSettings { get; set; }
        public ItemStatistics Statistics { get; set; }
        public ContentItemField[] Fields { get; set; }
        /// <summary>
        /// BinaryData holds only descriptive media details (alt text, extension, file name,
        /// metadata, MIME type), not the content bytes.
        /// </summary>
        public ItemBinaryData BinaryData { get; set; }

        [Serializable]
        public class ItemAppearance
        {
            public bool Hidden { get; set; }
            public bool ReadOnly { get; set; }
        }

        [Serializable]
        public class ItemHelp
        {
            public string Link { get; set; }
            public string Text { get; set; }
            public string ToolTip { get; set; }
        }

        [Serializable]
        public class ItemPath
        {
            public string ContentPath { get; set; }
            public string FullPath { get; set; }
            public bool IsContentItem { get; set; }
            public bool IsFullyQualified { get; set; }
            public bool IsMasterPart { get; set; }
            public bool IsMediaItem { get; set; }
            public string LongID { get; set; }
            public string MediaPath { get; set; }
            public string ParentPath { get; set; }
            public string Path { get; set; }
        }

        [Serializable]
        public class ItemPublishing
        {
            public bool HideVersion { get; set; }
            public bool NeverPublish { get; set; }
            /// <summary>
            /// These dates are plain DateTime, not nullable, so a date never set reads as
            /// DateTime.MinValue rather than null; the same holds for the statistics dates.
            /// </summary>
            public DateTime PublishDate { get; set; }
            public DateTime UnpublishDate { get; set; }
            public DateTime ValidFrom { get; set; }
            public DateTime ValidTo { get; set; }
        }

        [Serializable]
        public class ItemRuntimeSettings
        {
            public bool BrowseOnly { get; set; }
            public bool ForceModified { get; set; }
            public bool Invalid { get; set; }
            public bool IsVirtual { get; set; }
            public bool IsExternal { get; set; }
            public string OwnerDatabase { get; set; }
            public string TemplateDatabase { get; set; }
            public bool Temporary { get; set; }
        }

        [Serializable]
        public class ItemStatistics
        {
            public DateTime Created { get; set; }
            public string CreatedBy { get; set; }
            public string Revision { get; set; }
            public DateTime Updated { get; set; }
            public string UpdatedBy { get; set; }
        }

        [Serializable]
        public class ItemBinaryData
        {
            public string Alt { get; set; }
            public string Extension { get; set; }
            public string FileName { get; set; }
            /// <summary>
            /// Metadata is an array of key/value pairs rather than a dictionary, and nothing stops
            /// two pairs from sharing a key.
            /// </summary>
            public MetadataKeyValue[] Metadata { get; set; }
            public string MimeType { get; set; }

            [Serializable]
            public class MetadataKeyValue
            {
                public string Key { get; set; }
                public string Value { get; set; }

                /// <summary>
                /// Serializers such as XmlSerializer create objects through a public parameterless
                /// constructor, which this one provides.
                /// </summary>
                public MetadataKeyValue()
                {
                }

                /// <summary>
                /// Neither part is checked, so a null key or value is stored as given.
                /// </summary>
                public MetadataKeyValue(string p_Key, string p_Value)
                {
                    Key = p_Key;
                    Value = p_Value;
                }
            }
        }
    }
}
