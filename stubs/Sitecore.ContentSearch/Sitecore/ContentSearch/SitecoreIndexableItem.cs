// Stand-in for the host's Sitecore.ContentSearch.SitecoreIndexableItem: an item as something an index crawls.
using System;
using System.Collections.Generic;
using System.Linq;
using Sitecore.Data;
using Sitecore.Data.Items;

namespace Sitecore.ContentSearch
{
    public class SitecoreIndexableItem : IIndexable, IIndexableBuiltinFields
    {
        public SitecoreIndexableItem(Item item)
        {
            Item = item;
        }

        public Item Item { get; }

        public string AbsolutePath => Item.Paths.FullPath;

        public string FullPath => Item.Paths.FullPath;

        public IIndexableId Id => new SitecoreItemId(Item.ID);

        public IIndexableUniqueId UniqueId => new SitecoreItemUniqueId(Item.Uri);

        public string DataSource => "sitecore";

        public System.Globalization.CultureInfo Culture => Item.Language.CultureInfo;

        public IEnumerable<IIndexableDataField> Fields => Item.Fields.Select(field => (IIndexableDataField) new SitecoreItemDataField(field));

        public IIndexableDataField GetFieldByName(string fieldName)
        {
            var field = Item.Fields[fieldName];
            return field == null ? null : new SitecoreItemDataField(field);
        }

        public void LoadAllFields()
        {
            Item.Fields.ReadAll();
        }

        object IIndexableBuiltinFields.ID => Item.ID;

        public string Name => Item.Name;

        public string DisplayName => Item.DisplayName;

        public string Database => Item.Database?.Name;

        public string Language => Item.Language.Name;

        public int Version => Item.Version.Number;

        public object Group => Item.ID;

        public object Parent => Item.ParentID;

        public object TemplateId => Item.TemplateID;

        public string TemplateName => Item.TemplateName;

        public IEnumerable<ID> Paths => Item.Axes.GetAncestors().Select(ancestor => ancestor.ID).Concat(new[] { Item.ID });

        public string CreatedBy => Item.Statistics.CreatedBy;

        public DateTime CreatedDate => Item.Statistics.Created;

        public string UpdatedBy => Item.Statistics.UpdatedBy;

        public DateTime UpdatedDate => Item.Statistics.Updated;

        public bool IsClone => Item.IsClone;

        public bool IsLatestVersion { get; set; } = true;

        // The format stored values are written in; the index configuration hands its own.
        public IIndexFieldStorageValueFormatter IndexFieldStorageValueFormatter { get; set; }

        public static implicit operator SitecoreIndexableItem(Item item) => item == null ? null : new SitecoreIndexableItem(item);

        public static implicit operator Item(SitecoreIndexableItem indexable) => indexable?.Item;
    }
}
