// Stand-in for the host's Sitecore.Data.Fields.ReferenceField: a droptree, the value is the ID (or path) of the chosen item.
using Sitecore.Data.Items;

namespace Sitecore.Data.Fields
{
    public class ReferenceField : CustomField
    {
        public ReferenceField(Field innerField) : base(innerField)
        {
        }

        public Item TargetItem => string.IsNullOrEmpty(Value) ? null : InnerField.Item.Database.GetItem(Value, InnerField.Language);

        public ID TargetID => TargetItem?.ID ?? ID.Null;

        public string Path => TargetItem?.Paths.FullPath ?? "";
    }
}
