// Stand-in for the host's Sitecore.Data.Fields.Field: one field of an item version; its name and type come from the field's definition item.
using Sitecore.Data.Items;

namespace Sitecore.Data.Fields
{
    public class Field
    {
        public Field(ID fieldId, Item owner)
        {
            ID = fieldId;
            Item = owner;
        }

        public ID ID { get; }

        public Item Item { get; }

        public Globalization.Language Language => Item.Language;

        /// <summary>The field's definition item (a template field), when the database holds it.</summary>
        public TemplateFieldItem Definition => Item.Database?.GetItem(ID, Item.Language);

        public string Name => Definition?.Name ?? Collections.FieldCollection.GetStandardFieldName(ID) ?? "";

        public string Type => Definition?.Type ?? "";

        public Database Database => Item.Database;

        public string DisplayName => Definition?.DisplayName ?? Name;

        public string Key => Name.ToLowerInvariant();

        public string Title => Definition?.InnerItem["Title"] ?? "";

        public string Section => Definition?.Section?.Name ?? "";

        public bool HasValue => Item.GetValue(ID, false) != null;

        public string Value
        {
            get => Item[ID];
            set => Item[ID] = value;
        }

        public override string ToString() => Value;
    }
}
