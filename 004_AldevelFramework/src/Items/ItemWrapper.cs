/*
 * Adapts a Sitecore item to the framework's IItem interface. Scalar data such as name, ID,
 * language and flags is read straight from the wrapped item on each access. Each sub-object, such
 * as appearance, axes, database, paths, security, template or versions, is wrapped lazily through
 * a Lazy field set up in CreateItemFromSitecoreItem and then cached. Editing runs through
 * BeginEdit, then EndEdit or RejectChanges, and those last two rebuild all lazy caches so that
 * wrappers read afterwards match the new state. Children, fields, media and indexable views are
 * converted on demand.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Renderings;

namespace Aldevel.Framework.Items
{
    using Sitecore.Collections;
    using Sitecore.Data;
    using Sitecore.Data.Fields;
    using Sitecore.Data.Items;
    using Sitecore.Globalization;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using SitecoreItem = Sitecore.Data.Items.Item;

    public class ItemWrapper : IItem
    {
        /// <summary>
        /// Set by CreateItemFromSitecoreItem. The indexable constructor skips that call when the
        /// indexable carries no Sitecore item.
        /// </summary>
        private SitecoreItem m_Item;
        /// <summary>
        /// CreateItemFromSitecoreItem replaces each Lazy below as a whole. With the default Lazy
        /// mode, each factory runs at most once per instance, even under concurrent reads.
        /// </summary>
        private Lazy<bool> m_IsLatestVersion;
        private Lazy<IItemAppearance> m_Appearance;
        private Lazy<IItemAxes> m_ItemAxes;
        private Lazy<IDatabaseWrapper> m_Database;
        private Lazy<IItemHelp> m_Help;
        private Lazy<IItemSecurity> m_ItemSecurity;
        private Lazy<IItem> m_Parent;
        private Lazy<IItemPath> m_ItemPath;
        private Lazy<IItemPublishing> m_ItemPublishing;
        private Lazy<IItemRuntimeSettings> m_ItemRuntimeSettings;
        private Lazy<IItemState> m_State;
        private Lazy<ITemplateItem> m_Template;
        private Lazy<IItemUri> m_Uri;
        private Lazy<IVersion> m_Version;
        private Lazy<IVersions> m_Versions;
        private Lazy<IItemVisualization> m_Visualization;

        public IItemAppearance Appearance
        {
            get
            {
                return m_Appearance.Value;
            }
        }

        public IItemAxes Axes
        {
            get
            {
                return m_ItemAxes.Value;
            }
        }

        public string BranchId
        {
            get
            {
                // Returned as the ID's string form, as are OriginatorId and ParentID.
                return m_Item.BranchId.ToString();
            }
        }

        public IDatabaseWrapper Database
        {
            get
            {
                return m_Database.Value;
            }
        }

        public string DatabaseName
        {
            get
            {
                // An item with no database gives an empty string rather than null.
                return m_Item.Database != null ? m_Item.Database.Name : "";
            }
        }

        public string DisplayName
        {
            get
            {
                return m_Item.DisplayName;
            }
        }

        public bool Empty
        {
            get
            {
                return m_Item.Empty;
            }
        }

        public bool HasChildren
        {
            get
            {
                return m_Item.HasChildren;
            }
        }

        public bool HasClones
        {
            get
            {
                return m_Item.HasClones;
            }
        }

        public IItemHelp Help
        {
            get
            {
                return m_Help.Value;
            }
        }

        public ID ID
        {
            get
            {
                return m_Item.ID;
            }
        }

        public bool IsClone
        {
            get
            {
                return m_Item.IsClone;
            }
        }

        public bool IsLatestVersion
        {
            get
            {
                // Cached on first read. EndEdit and RejectChanges reset the cache, but a version
                // added later by other code is not noticed by this instance.
                return m_IsLatestVersion.Value;
            }
        }

        public bool IsItemClone
        {
            get
            {
                return m_Item.IsItemClone;
            }
        }

        public string Key
        {
            get
            {
                return m_Item.Key;
            }
        }

        public Language Language
        {
            get
            {
                return m_Item.Language;
            }
        }

        public IEnumerable<Language> Languages
        {
            get
            {
                return m_Item.Languages;
            }
        }

        public bool Modified
        {
            get
            {
                return m_Item.Modified;
            }
        }

        public string Name
        {
            get
            {
                return m_Item.Name;
            }
        }

        public string OriginatorId
        {
            get
            {
                return m_Item.OriginatorId.ToString();
            }
        }

        public IItemSecurity Security
        {
            get
            {
                return m_ItemSecurity.Value;
            }
        }

        public IItem Parent
        {
            get
            {
                return m_Parent.Value;
            }
        }

        public string ParentID
        {
            get
            {
                return m_Item.ParentID.ToString();
            }
        }

        public IItemPath Paths
        {
            get
            {
                return m_ItemPath.Value;
            }
        }

        public IItemPublishing Publishing
        {
            get
            {
                return m_ItemPublishing.Value;
            }
        }

        public IItemRuntimeSettings RuntimeSettings
        {
            get
            {
                return m_ItemRuntimeSettings.Value;
            }
        }

        public SitecoreItem SitecoreItem
        {
            get
            {
                return m_Item;
            }
        }

        public IItemState State
        {
            get
            {
                return m_State.Value;
            }
        }

        public string TemplateID
        {
            get
            {
                // Formats the underlying Guid, unlike ParentID and BranchId, which use the ID's
                // own string form.
                return m_Item.TemplateID.Guid.ToString();
            }
        }

        public ITemplateItem Template
        {
            get
            {
                return m_Template.Value;
            }
        }

        public string TemplateName
        {
            get
            {
                return m_Item.TemplateName;
            }
        }

        public IItemUri Uri
        {
            get
            {
                return m_Uri.Value;
            }
        }

        public IVersion Version
        {
            get
            {
                return m_Version.Value;
            }
        }

        public IVersions Versions
        {
            get
            {
                return m_Versions.Value;
            }
        }

        public IItemVisualization Visualization
        {
            get
            {
                return m_Visualization.Value;
            }
        }

        public ItemWrapper(IIndexableWrapper p_Indexable)
        {
            // Takes the Sitecore item from the indexable's SitecoreIndexableItem view. If the
            // indexable is not a Sitecore item or carries none, initialization is skipped and the
            // wrapper holds no item.
            var item = p_Indexable.SitecoreIndexableItem;

            if (item != null && item.Item != null)
            {
                CreateItemFromSitecoreItem(item.Item);
            }
        }

        /// <summary>
        /// Rejects a null item before any lazy member is built.
        /// </summary>
        public ItemWrapper(SitecoreItem p_Item)
        {
            Precondition.NotNull(p_Item, () => () => p_Item);
            CreateItemFromSitecoreItem(p_Item);
        }

        /// <summary>
        /// Stores the item and creates a fresh Lazy for every wrapped sub-object. Each factory
        /// captures this item, so a sub-object is built only when it is first read. This runs from
        /// both constructors and again after EndEdit and RejectChanges, which drops all cached
        /// wrappers.
        /// </summary>
        private void CreateItemFromSitecoreItem(SitecoreItem p_Item)
        {
            m_Item = p_Item;

            m_Appearance = new Lazy<IItemAppearance>(() => CreateAppearanceWrapper(p_Item));
            m_Database = new Lazy<IDatabaseWrapper>(() => CreateDatabaseWrapper(p_Item));
            m_Help = new Lazy<IItemHelp>(() => CreateItemHelpWrapper(p_Item));
            m_ItemAxes = new Lazy<IItemAxes>(() => CreateItemAxesWrapper(p_Item));
            m_IsLatestVersion = new Lazy<bool>(() => ComputeIsLatestVersionFromItem(p_Item));
            m_ItemPath = new Lazy<IItemPath>(() => CreateItemPathWrapper(p_Item));
            m_ItemPublishing = new Lazy<IItemPublishing>(() => CreateItemPublishingWrapper(p_Item));
            m_ItemRuntimeSettings = new Lazy<IItemRuntimeSettings>(() => CreateItemRuntingSettingsWrapper(p_Item));
            m_ItemSecurity = new Lazy<IItemSecurity>(() => CreateItemSecurityWrapper(p_Item));
            m_Parent = new Lazy<IItem>(() => CreateParentWrapper(p_Item));
            m_State = new Lazy<IItemState>(() => CreateItemStateWrapper(p_Item));
            m_Template = new Lazy<ITemplateItem>(() => CreateTemplateItemWrapper(p_Item));
            m_Uri = new Lazy<IItemUri>(() => CreateItemUriWrapper(p_Item));
            m_Version = new Lazy<IVersion>(() => CreateVersionWrapper(p_Item));
            m_Versions = new Lazy<IVersions>(() => CreateVersionsWrapper(p_Item));
            m_Visualization = new Lazy<IItemVisualization>(() => CreateVisualizationWrapper(p_Item));
        }

        public void BeginEdit()
        {
            // Sitecore field writes such as SetFieldValue need the item in editing mode, which
            // this starts. EditContextWrapper pairs this call with EndEdit.
            SitecoreItem.Editing.BeginEdit();
        }

        public void Delete()
        {
            SitecoreItem.Delete();
        }

        public void EndEdit()
        {
            SitecoreItem.Editing.EndEdit();
            // Rebuilding the lazy members discards wrappers cached before the edit, so values such
            // as Version, Paths or Template are read again from the saved item.
            CreateItemFromSitecoreItem(SitecoreItem);
        }

        public Sitecore.ContentSearch.IIndexableDataField GetField(string p_FieldName)
        {
            // A field name the item does not have gives null. Otherwise the field is wrapped as a
            // content-search data field.
            return m_Item.Fields[p_FieldName] == null ? null : new Sitecore.ContentSearch.SitecoreItemDataField(m_Item.Fields[p_FieldName]);
        }

        public string GetFieldName(ID p_FieldID)
        {
            Precondition.NotNull(p_FieldID, () => () => p_FieldID);
            var item = m_Item.Fields[p_FieldID];
            // An unknown field ID gives an empty string, not null.
            return item == null ? "" : item.Name;
        }

        public IItemField GetItemField(ID p_FieldID)
        {
            Precondition.NotNull(p_FieldID, () => () => p_FieldID);
            var field = m_Item.Fields[p_FieldID];

            // Returns null both for a missing field and for a field whose name is empty.
            return field == null || String.IsNullOrEmpty(field.Name) ? null : new ItemFieldWrapper(field);
        }

        public string GetFieldValue(string p_FieldName)
        {
            Precondition.NotEmpty(p_FieldName, () => () => p_FieldName);
            return m_Item[p_FieldName];
        }

        public string GetFieldValue(ID p_FieldId)
        {
            Precondition.NotNull(p_FieldId, () => () => p_FieldId);
            return m_Item[p_FieldId];
        }

        public IMediaItem GetMediaItem()
        {
            // Only items that Paths reports as media items are cast and wrapped. All others give
            // null.
            return m_Item.Paths.IsMediaItem ? new MediaItemWrapper((MediaItem)m_Item) : null;
        }

        public IEnumerable<IItem> GetChildren(ChildListOptions p_Options)
        {
            // GetChildren runs immediately, but the wrapping Select is deferred. Each enumeration
            // of the result therefore creates new ItemWrapper objects for the same children.
            return m_Item.GetChildren(p_Options)
                .Select(item => new ItemWrapper(item));
        }

        public IEnumerable<IItemField> GetItemFields()
        {
            // Loads every field of the item first, so the enumeration covers all fields and not
            // just those already read.
            m_Item.Fields.ReadAll();
            return m_Item.Fields
                .Select(field => new ItemFieldWrapper(field));
        }

        public void RejectChanges()
        {
            SitecoreItem.Editing.RejectChanges();
            // Discards unsaved edits, then rebuilds the lazy members as EndEdit does, so no
            // wrapper built during the edit survives.
            CreateItemFromSitecoreItem(SitecoreItem);
        }

        public void SetFieldValue(ID p_FieldId, string p_Value)
        {
            // Writes straight to the item, which must be in editing mode (see BeginEdit).
            m_Item[p_FieldId] = p_Value;
        }

        public Sitecore.ContentSearch.IIndexable ToIndexable()
        {
            // Uses the explicit conversion Sitecore provides from Item to SitecoreIndexableItem.
            return (Sitecore.ContentSearch.SitecoreIndexableItem)m_Item;
        }

        public IIndexableWrapper ToIndexableWrapper()
        {
            // The resulting IndexableWrapper can hand back an item through its Item property,
            // built as a new ItemWrapper from that indexable.
            return new IndexableWrapper(ToIndexable());
        }

        private IItemAppearance CreateAppearanceWrapper(SitecoreItem p_Item)
        {
            // Every Create method here follows the same pattern: it gives null when Sitecore
            // returns null for that part, and otherwise a new wrapper over it.
            return p_Item.Appearance == null ? null : new ItemAppearanceWrapper(p_Item.Appearance);
        }

        private IDatabaseWrapper CreateDatabaseWrapper(SitecoreItem p_Item)
        {
            return p_Item.Database == null ? null : new DatabaseWrapper(p_Item.Database);
        }

        private IItemHelp CreateItemHelpWrapper(SitecoreItem p_Item)
        {
            return p_Item.Help == null ? null : new ItemHelpWrapper(p_Item.Help);
        }

        private IItemAxes CreateItemAxesWrapper(SitecoreItem p_Item)
        {
            return p_Item.Axes == null ? null : new ItemAxesWrapper(p_Item.Axes);
        }

        private bool ComputeIsLatestVersionFromItem(SitecoreItem p_Item)
        {
            // Gives false when the item has no versions collection.
            return p_Item.Versions != null && p_Item.Versions.IsLatestVersion();
        }

        private IItemPublishing CreateItemPublishingWrapper(SitecoreItem p_Item)
        {
            return p_Item.Publishing == null ? null : new ItemPublishingWrapper(p_Item.Publishing);
        }

        private IItemRuntimeSettings CreateItemRuntingSettingsWrapper(SitecoreItem p_Item)
        {
            return m_ItemRuntimeSettings == null ? null : new ItemRuntimeSettingsWrapper(p_Item.RuntimeSettings);
        }

        private IItemPath CreateItemPathWrapper(SitecoreItem p_Item)
        {
            return p_Item.Paths == null ? null : new ItemPathsWrapper(p_Item.Paths);
        }

        private IItemSecurity CreateItemSecurityWrapper(SitecoreItem p_Item)
        {
            // The security wrapper also wraps every ancestor eagerly, so the first read of
            // Security walks the whole parent chain.
            return p_Item == null ? null : new ItemSecurityWrapper(p_Item);
        }

        private IItem CreateParentWrapper(SitecoreItem p_Item)
        {
            // The root item has no parent and gives null. Each parent wrapper has its own lazy
            // parent, so each step up the tree is built only when read.
            return p_Item.Parent == null ? null : new ItemWrapper(p_Item.Parent);
        }

        private IItemState CreateItemStateWrapper(SitecoreItem p_Item)
        {
            return p_Item.State == null ? null : new ItemStateWrapper(p_Item.State);
        }

        private ITemplateItem CreateTemplateItemWrapper(SitecoreItem p_Item)
        {
            return p_Item.Template == null ? null : new TemplateItemWrapper(p_Item.Template);
        }

        private IItemUri CreateItemUriWrapper(SitecoreItem p_Item)
        {
            return p_Item.Uri == null ? null : new ItemUriWrapper(p_Item.Uri);
        }

        private IVersion CreateVersionWrapper(SitecoreItem p_Item)
        {
            return p_Item.Version == null ? null : new VersionWrapper(p_Item.Version);
        }

        private IVersions CreateVersionsWrapper(SitecoreItem p_Item)
        {
            return p_Item.Versions == null ? null : new VersionsWrapper(p_Item.Versions);
        }

        private IItemVisualization CreateVisualizationWrapper(SitecoreItem p_Item)
        {
            return p_Item.Visualization == null ? null : new ItemVisualizationWrapper(p_Item.Visualization);
        }
    }
}
