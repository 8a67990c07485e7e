// Stand-in for the host's Sitecore.Data.Fields.LockField: the lock field of an item.
namespace Sitecore.Data.Fields
{
    public class LockField : CustomField
    {
        public LockField(Field innerField) : base(innerField)
        {
        }
    }
}
