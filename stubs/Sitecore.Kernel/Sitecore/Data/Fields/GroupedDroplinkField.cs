// Stand-in for the host's Sitecore.Data.Fields.GroupedDroplinkField: a droplink of grouped items.
namespace Sitecore.Data.Fields
{
    public class GroupedDroplinkField : LookupField
    {
        public GroupedDroplinkField(Field innerField) : base(innerField)
        {
        }
    }
}
