// Stand-in for the host's Sitecore.Data.Fields.PropertyField: a field holding name=value properties.
namespace Sitecore.Data.Fields
{
    public class PropertyField : CustomField
    {
        public PropertyField(Field innerField) : base(innerField)
        {
        }
    }
}
