// Stand-in for the host's Sitecore.Data.Fields.HtmlField: a rich text field.
namespace Sitecore.Data.Fields
{
    public class HtmlField : CustomField
    {
        public HtmlField(Field innerField) : base(innerField)
        {
        }
    }
}
