// Stand-in for the host's Sitecore.Data.Fields.GroupedDroplistField: a droplist of grouped values.
namespace Sitecore.Data.Fields
{
    public class GroupedDroplistField : CustomField
    {
        public GroupedDroplistField(Field innerField) : base(innerField)
        {
        }
    }
}
