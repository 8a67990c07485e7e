// Stand-in for the host's Sitecore.Data.Fields.LookupField: a droplink, the value is the ID of the chosen item.
using Sitecore.Data.Items;

namespace Sitecore.Data.Fields
{
    public class LookupField : CustomField
    {
        public LookupField(Field innerField) : base(innerField)
        {
        }

        public ID TargetID => ID.TryParse(Value, out var id) ? id : ID.Null;

        public Item TargetItem => TargetID.IsNull ? null : InnerField.Item.Database.GetItem(TargetID, InnerField.Language);
    }
}
