// Stand-in for the host's Sitecore.Data.Fields.LayoutField: reads and writes the layout XML of a layout field.
namespace Sitecore.Data.Fields
{
    public class LayoutField : CustomField
    {
        public LayoutField(Field innerField) : base(innerField)
        {
        }

        public static string GetFieldValue(Field field) => field?.Value ?? "";

        public static void SetFieldValue(Field field, string value) => field.Value = value;
    }
}
