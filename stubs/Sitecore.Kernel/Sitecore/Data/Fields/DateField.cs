// Stand-in for the host's Sitecore.Data.Fields.DateField: a date in the host's ISO form.
namespace Sitecore.Data.Fields
{
    public class DateField : CustomField
    {
        public DateField(Field innerField) : base(innerField)
        {
        }

        public System.DateTime DateTime => DateUtil.IsoDateToDateTime(Value);
    }
}
