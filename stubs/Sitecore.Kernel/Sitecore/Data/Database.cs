// Stand-in for the host's Sitecore.Data.Database: a named database that holds its items in memory, keyed by ID; databases register by name.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Sitecore.Data.Items;
using Sitecore.Globalization;

namespace Sitecore.Data
{
    public class Database
    {
        private static readonly ConcurrentDictionary<string, Database> s_Databases = new ConcurrentDictionary<string, Database>(StringComparer.OrdinalIgnoreCase);
        private readonly ConcurrentDictionary<ID, Item> m_Items = new ConcurrentDictionary<ID, Item>();
        private readonly List<ID> m_Order = new List<ID>();

        /// <summary>Creates an empty database and registers it under its name.</summary>
        public Database(string name)
        {
            Name = name;
            Items = new ItemRecords(this);
            s_Databases[name] = this;
        }

        public string Name { get; }

        /// <summary>The database's name, as the plug-in formats the context database.</summary>
        public override string ToString() => Name;

        public DatabaseProperties Properties { get; internal set; } = new DatabaseProperties();

        public Properties.IPropertyStore PropertyStore => Properties;

        public Engines.DatabaseEngines Engines { get; } = new Engines.DatabaseEngines();

        public DatabaseResources Resources => new DatabaseResources(this);

        /// <summary>The languages the database's items have versions in.</summary>
        public Language[] Languages => GetAllItems(Context.Language).SelectMany(item => item.Languages).Distinct().ToArray();

        /// <summary>The workflows of the database; the stand-in has none unless one is set.</summary>
        public Workflows.IWorkflowProvider WorkflowProvider { get; set; }

        public ItemRecords Items { get; }

        /// <summary>The registered database of that name; throws InvalidOperationException when there is none.</summary>
        public static Database GetDatabase(string name)
        {
            return s_Databases.TryGetValue(name, out var database) ? database : throw new InvalidOperationException("Could not find the database: " + name);
        }

        public static IEnumerable<string> GetDatabaseNames() => s_Databases.Keys.ToList();

        public static Item GetItem(ItemUri uri)
        {
            return s_Databases.TryGetValue(uri.DatabaseName ?? "", out var database) ? database.GetItem(uri.ItemID, uri.Language, uri.Version) : null;
        }

        /// <summary>Adds (or replaces) an item record; its values, versions and rules stay with the item.</summary>
        public Item AddItem(Item item)
        {
            lock (m_Order)
            {
                if (m_Items.TryAdd(item.ID, item)) m_Order.Add(item.ID);
                else m_Items[item.ID] = item;
            }
            return item;
        }

        internal void RemoveItem(ID id)
        {
            lock (m_Order)
            {
                m_Items.TryRemove(id, out _);
                m_Order.Remove(id);
            }
        }

        internal IEnumerable<Item> GetAllItems(Language language)
        {
            lock (m_Order)
            {
                return m_Order.Select(id => m_Items[id].GetView(language, null)).ToList();
            }
        }

        internal IEnumerable<Item> GetChildren(Item parent)
        {
            lock (m_Order)
            {
                return m_Order.Select(id => m_Items[id])
                    .Where(item => item.ParentID == parent.ID && item.ID != parent.ID)
                    .Select(item => item.GetView(parent.Language, null))
                    .ToList();
            }
        }

        public Item GetItem(ID id) => GetItem(id, null, null);

        public Item GetItem(ID id, Language language) => GetItem(id, language, null);

        public Item GetItem(ID id, Language language, Version version)
        {
            return id != null && m_Items.TryGetValue(id, out var item) ? item.GetView(language, version) : null;
        }

        public Item GetItem(string pathOrId) => GetItem(pathOrId, null, null);

        public Item GetItem(string pathOrId, Language language) => GetItem(pathOrId, language, null);

        public Item GetItem(string pathOrId, Language language, Version version)
        {
            if (ID.TryParse(pathOrId, out var id))
            {
                return GetItem(id, language, version);
            }
            var item = GetRootItem(language);
            var names = (pathOrId ?? "").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (item == null || names.Length == 0 || !names[0].Equals(item.Name, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            foreach (var name in names.Skip(1))
            {
                item = GetChildren(item).FirstOrDefault(child => child.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
                if (item == null) return null;
            }
            return version == null ? item : GetItem(item.ID, language, version);
        }

        public Item GetRootItem() => GetRootItem(null);

        public Item GetRootItem(Language language) => GetAllItems(language).FirstOrDefault(item => item.ParentID.IsNull);

        public Item CreateItemPath(string path) => CreateItemPath(path, null);

        /// <summary>Returns the item at the path, creating each missing item below the root (the last with the template given, the others as folders).</summary>
        public Item CreateItemPath(string path, TemplateItem template)
        {
            var names = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            var item = GetRootItem();
            for (var i = 1; item != null && i < names.Length; i++)
            {
                var child = GetChildren(item).FirstOrDefault(candidate => candidate.Name.Equals(names[i], StringComparison.OrdinalIgnoreCase));
                var templateId = i == names.Length - 1 && template != null ? template.ID : TemplateIDs.Folder;
                item = child ?? AddItem(new Item(ID.NewID, names[i], templateId, item.ID, this));
            }
            return item;
        }

        /// <summary>Runs a query of the form [fast:]/path//*[@@templateid='{...}' and @@name='...'] (or a plain path).</summary>
        public Item[] SelectItems(string query)
        {
            // Only this narrow form is parsed: every attribute equality found after // must hold,
            // whatever and/or joins them, and a query without // is taken as a plain path, whereas
            // the host's Sitecore query language has more axes, functions and operators.
            var text = query.StartsWith("fast:", StringComparison.OrdinalIgnoreCase) ? query.Substring(5) : query;
            var descendants = text.IndexOf("//", StringComparison.Ordinal);
            if (descendants < 0)
            {
                var single = GetItem(text);
                return single == null ? new Item[0] : new[] { single };
            }
            var root = GetItem(text.Substring(0, descendants));
            if (root == null)
            {
                return new Item[0];
            }
            var conditions = Regex.Matches(text.Substring(descendants), @"@(@?)(\w+)\s*=\s*'([^']*)'").Cast<Match>().ToList();
            var result = new List<Item>();
            var pending = new Stack<Item>(GetChildren(root));
            while (pending.Count > 0)
            {
                var item = pending.Pop();
                if (conditions.All(condition => Matches(item, condition)))
                {
                    result.Add(item);
                }
                foreach (var child in GetChildren(item)) pending.Push(child);
            }
            return result.ToArray();
        }

        private static bool Matches(Item item, Match condition)
        {
            var expected = condition.Groups[3].Value;
            if (condition.Groups[1].Value.Length == 0)
            {
                return string.Equals(item[condition.Groups[2].Value], expected, StringComparison.OrdinalIgnoreCase);
            }
            switch (condition.Groups[2].Value.ToLowerInvariant())
            {
                case "templateid": return ID.TryParse(expected, out var id) && item.TemplateID == id;
                case "name": return item.Name.Equals(expected, StringComparison.OrdinalIgnoreCase);
                case "id": return ID.TryParse(expected, out var itemId) && item.ID == itemId;
                default: return false;
            }
        }

        /// <summary>The Items[id, language] view of the database.</summary>
        public class ItemRecords
        {
            private readonly Database m_Database;

            internal ItemRecords(Database database)
            {
                m_Database = database;
            }

            public Item this[ID id] => m_Database.GetItem(id);

            public Item this[ID id, Language language] => m_Database.GetItem(id, language);

            public Item this[string path, Language language] => m_Database.GetItem(path, language);

            public Item this[string path] => m_Database.GetItem(path);
        }
    }
}
