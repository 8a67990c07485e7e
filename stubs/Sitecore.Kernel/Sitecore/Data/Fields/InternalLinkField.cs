// Stand-in for the host's Sitecore.Data.Fields.InternalLinkField: a field holding an item path.
namespace Sitecore.Data.Fields
{
    public class InternalLinkField : CustomField
    {
        public InternalLinkField(Field innerField) : base(innerField)
        {
        }
    }
}
