// Stand-in for the host's Sitecore.Data.Fields.ValueLookupField: a droplist: the value is the chosen item's name.
namespace Sitecore.Data.Fields
{
    public class ValueLookupField : CustomField
    {
        public ValueLookupField(Field innerField) : base(innerField)
        {
        }
    }
}
