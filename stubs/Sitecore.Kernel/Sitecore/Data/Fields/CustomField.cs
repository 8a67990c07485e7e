// Stand-in for the host's Sitecore.Data.Fields.CustomField: base of the typed views of a field (FieldTypeManager picks one by the field's type).
namespace Sitecore.Data.Fields
{
    public class CustomField
    {
        public CustomField(Field innerField)
        {
            InnerField = innerField;
        }

        public Field InnerField { get; }

        public string Value
        {
            get => InnerField.Value;
            set => InnerField.Value = value;
        }
    }
}
