// Stand-in for the host's Sitecore.Data.Fields.CheckboxField: a checkbox; checked when the value is "1".
namespace Sitecore.Data.Fields
{
    public class CheckboxField : CustomField
    {
        public CheckboxField(Field innerField) : base(innerField)
        {
        }

        public bool Checked => Value == "1";
    }
}
