// Stand-in for the host's Sitecore.Data.Items.FieldChange: one field value changed while an item was being edited.
using Sitecore.Globalization;

namespace Sitecore.Data.Items
{
    public class FieldChange
    {
        public FieldChange(ID fieldId, Language language, Version version, string originalValue, string value)
        {
            FieldID = fieldId;
            Language = language;
            Version = version;
            OriginalValue = originalValue;
            Value = value;
        }

        public ID FieldID { get; }

        public Language Language { get; }

        public Version Version { get; }

        public string OriginalValue { get; }

        public string Value { get; }

        public bool RemoveField => Value == null;
    }
}
