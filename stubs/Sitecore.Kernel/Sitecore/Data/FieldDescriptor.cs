// Stand-in for the host's Sitecore.Data.FieldDescriptor: one field of one item version handed to the field editor, with the value being edited.
using Sitecore.Data.Items;

namespace Sitecore.Data
{
    public class FieldDescriptor
    {
        public FieldDescriptor(Item item, string fieldName)
        {
            ItemUri = item.Uri;
            var field = item.Fields[fieldName];
            FieldID = field?.ID ?? ID.Null;
            Value = field?.Value;
        }

        public ItemUri ItemUri { get; private set; }

        public ID FieldID { get; private set; }

        public string Value { get; set; }
    }
}
