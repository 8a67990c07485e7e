// Stand-in for the host's Sitecore.Data.Items.Item: one language and version of an item that its Database holds in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using Sitecore.Collections;
using Sitecore.Data.Fields;
using Sitecore.Globalization;

namespace Sitecore.Data.Items
{
    public class Item
    {
        private readonly ItemData m_Data;
        private Dictionary<ID, string> m_Backup;
        private Dictionary<ID, string> m_BackupShared;
        private List<FieldChange> m_Changes;

        /// <summary>Creates an item record (no version yet); add it to its database with Database.AddItem.</summary>
        public Item(ID id, string name, ID templateId, ID parentId, Database database)
            : this(new ItemData { ID = id, Name = name, TemplateID = templateId, ParentID = parentId ?? ID.Null, Database = database }, null, null)
        {
        }

        private Item(ItemData data, Language language, Version version)
        {
            m_Data = data;
            Language = language ?? Context.Language;
            var versions = VersionNumbers;
            Version = version == null || version.Number == 0 ? new Version(versions.Count == 0 ? 0 : versions.Max()) : version;
        }

        public ID ID => m_Data.ID;
        public string Name { get => m_Data.Name; set => m_Data.Name = value; }
        public Database Database => m_Data.Database;
        public ID TemplateID { get => m_Data.TemplateID; set => m_Data.TemplateID = value; }
        public ID ParentID { get => m_Data.ParentID; set => m_Data.ParentID = value ?? ID.Null; }
        public ID BranchId { get => m_Data.BranchId; set => m_Data.BranchId = value ?? ID.Null; }
        public ID OriginatorId => ID.Null;
        public Language Language { get; }
        public Version Version { get; }
        public string Key => Name.ToLowerInvariant();
        public string DisplayName => string.IsNullOrEmpty(this[FieldIDs.DisplayName]) ? Name : this[FieldIDs.DisplayName];
        public bool Empty => false;
        /// <summary>
        /// Fixed at false in this stub, as are IsClone and IsItemClone next to it, so clone links
        /// are never looked at; Sitecore reports true for an item that has clones or is one.
        /// </summary>
        public bool HasClones => false;
        public bool IsClone => false;
        public bool IsItemClone => false;
        public bool Modified => m_Changes != null && m_Changes.Count > 0;
        public bool HasChildren => Database != null && Database.GetChildren(this).Any();
        public Item Parent => Database?.GetItem(ParentID, Language);
        public TemplateItem Template => Database?.GetItem(TemplateID, Language);
        public string TemplateName => Template?.Name ?? "";
        public Language[] Languages => m_Data.Versions.Where(pair => pair.Value.Count > 0).Select(pair => Language.Parse(pair.Key)).ToArray();
        public ItemUri Uri => new ItemUri(ID, Language, Version, Database?.Name);
        public ItemPath Paths => new ItemPath(this);
        public FieldCollection Fields => new FieldCollection(this);
        public ItemVersions Versions => new ItemVersions(this);
        public ItemEditing Editing => new ItemEditing(this);
        public ItemAxes Axes => new ItemAxes(this);
        public ItemAppearance Appearance => new ItemAppearance(this);
        public ItemHelp Help => new ItemHelp(this);
        public ItemPublishing Publishing => new ItemPublishing(this);
        public ItemRuntimeSettings RuntimeSettings => new ItemRuntimeSettings(this);
        public ItemState State => new ItemState(this);
        public ItemSecurity Security => new ItemSecurity(this);
        public ItemStatistics Statistics => new ItemStatistics(this);
        public ItemVisualization Visualization => new ItemVisualization(this);
        public ItemLocking Locking => new ItemLocking(this);
        public ItemAccess Access => new ItemAccess();
        public ChildList Children => GetChildren();

        /// <summary>Access rules stored with the item (read through Security).</summary>
        internal Sitecore.Security.AccessControl.AccessRuleCollection AccessRules { get => m_Data.AccessRules; set => m_Data.AccessRules = value; }

        internal IEnumerable<ID> StoredFieldIds => m_Data.Shared.Keys.Concat(VersionValues()?.Keys ?? Enumerable.Empty<ID>()).Distinct();

        internal IList<int> VersionNumbers => m_Data.Versions.TryGetValue(Language.Name, out var versions) ? versions.Keys.ToList() : new List<int>();

        public string this[ID fieldId]
        {
            get => GetValue(fieldId, true) ?? "";
            set => SetValue(fieldId, value);
        }

        public string this[string fieldName]
        {
            get => Fields[fieldName]?.Value ?? "";
            set => (Fields[fieldName] ?? throw new InvalidOperationException("The item " + Name + " has no field named " + fieldName)).Value = value;
        }

        public ChildList GetChildren() => GetChildren(ChildListOptions.None);

        public ChildList GetChildren(ChildListOptions options) => new ChildList(Database == null ? Enumerable.Empty<Item>() : Database.GetChildren(this));

        public void Delete()
        {
            Sitecore.Events.Event.RaiseEvent("item:deleting", this);
            foreach (var child in GetChildren())
            {
                child.Delete();
            }
            Database?.RemoveItem(ID);
            Sitecore.Events.Event.RaiseEvent("item:deleted", this, ParentID);
        }

        /// <summary>Moves the item below another item: item:moving is raised before, item:moved after.</summary>
        public void MoveTo(Item destination)
        {
            var oldParentId = ParentID;
            Sitecore.Events.Event.RaiseEvent("item:moving", this, oldParentId, destination.ID);
            ParentID = destination.ID;
            Sitecore.Events.Event.RaiseEvent("item:moved", this, oldParentId);
        }

        /// <summary>The value stored in this version, else the shared value, else the template's standard value; null when none.</summary>
        public string GetValue(ID fieldId, bool useStandardValues)
        {
            var values = VersionValues();
            if (values != null && values.TryGetValue(fieldId, out var value) || m_Data.Shared.TryGetValue(fieldId, out value))
            {
                return value;
            }
            var standardValues = useStandardValues ? Template?.StandardValues : null;
            return standardValues == null || standardValues.ID == ID ? null : standardValues.GetValue(fieldId, false);
        }

        /// <summary>Writes to this language version when it exists, else to the values shared by all versions.</summary>
        public void SetValue(ID fieldId, string value)
        {
            // Sitecore throws when a field is written outside BeginEdit/EndEdit and takes shared
            // or versioned storage from the template field's settings. This stub writes at once in
            // any case. It puts the value in this version's values when this language version
            // exists, else in the shared values, and records a FieldChange only while an edit is
            // open.
            var values = VersionValues() ?? m_Data.Shared;
            values.TryGetValue(fieldId, out var original);
            m_Changes?.Add(new FieldChange(fieldId, Language, Version, original, value));
            if (value == null)
            {
                values.Remove(fieldId);
            }
            else
            {
                values[fieldId] = value;
            }
        }

        /// <summary>Adds a version in this item's language holding a copy of the latest one; returns it.</summary>
        public Item AddVersion()
        {
            if (!m_Data.Versions.TryGetValue(Language.Name, out var versions))
            {
                m_Data.Versions[Language.Name] = versions = new SortedDictionary<int, Dictionary<ID, string>>();
            }
            var number = versions.Count == 0 ? 1 : versions.Keys.Max() + 1;
            versions[number] = versions.Count == 0 ? new Dictionary<ID, string>() : new Dictionary<ID, string>(versions[number - 1]);
            return new Item(m_Data, Language, new Version(number));
        }

        internal Item GetView(Language language, Version version) => new Item(m_Data, language, version);

        internal void BeginEdit()
        {
            m_Backup = new Dictionary<ID, string>(VersionValues() ?? new Dictionary<ID, string>());
            m_BackupShared = new Dictionary<ID, string>(m_Data.Shared);
            m_Changes = new List<FieldChange>();
        }

        internal bool EndEdit()
        {
            var changes = new ItemChanges(this, m_Changes ?? new List<FieldChange>());
            m_Backup = m_BackupShared = null;
            m_Changes = null;
            // Only item:saved is raised here, while Sitecore raises item:saving before it as well,
            // so handlers of item:saving never run on an edit in this stub.
            Sitecore.Events.Event.RaiseEvent("item:saved", this, changes);
            return true;
        }

        internal void RejectChanges()
        {
            if (m_Backup != null)
            {
                Restore(VersionValues(), m_Backup);
                Restore(m_Data.Shared, m_BackupShared);
            }
            m_Backup = m_BackupShared = null;
            m_Changes = null;
        }

        private static void Restore(Dictionary<ID, string> target, Dictionary<ID, string> backup)
        {
            if (target == null) return;
            target.Clear();
            foreach (var pair in backup) target[pair.Key] = pair.Value;
        }

        private Dictionary<ID, string> VersionValues()
        {
            return m_Data.Versions.TryGetValue(Language.Name, out var versions) && versions.TryGetValue(Version.Number, out var values) ? values : null;
        }

        /// <summary>Adds a copy of this item's record (every language and version, its access rules) to another database, as publishing does.</summary>
        internal Item CopyTo(Database database)
        {
            var data = new ItemData { ID = m_Data.ID, Name = m_Data.Name, TemplateID = m_Data.TemplateID, ParentID = m_Data.ParentID, BranchId = m_Data.BranchId, Database = database };
            data.AccessRules.AddRange(m_Data.AccessRules);
            foreach (var pair in m_Data.Shared) data.Shared[pair.Key] = pair.Value;
            foreach (var language in m_Data.Versions)
            {
                data.Versions[language.Key] = new SortedDictionary<int, Dictionary<ID, string>>(language.Value.ToDictionary(pair => pair.Key, pair => new Dictionary<ID, string>(pair.Value)));
            }
            return database.AddItem(new Item(data, null, null));
        }

        private sealed class ItemData
        {
            public ID ID;
            public string Name;
            public ID TemplateID;
            public ID ParentID;
            public ID BranchId = ID.Null;
            public Database Database;
            public readonly Dictionary<ID, string> Shared = new Dictionary<ID, string>();
            public readonly Dictionary<string, SortedDictionary<int, Dictionary<ID, string>>> Versions = new Dictionary<string, SortedDictionary<int, Dictionary<ID, string>>>(StringComparer.OrdinalIgnoreCase);
            public Sitecore.Security.AccessControl.AccessRuleCollection AccessRules = new Sitecore.Security.AccessControl.AccessRuleCollection();
        }
    }
}
