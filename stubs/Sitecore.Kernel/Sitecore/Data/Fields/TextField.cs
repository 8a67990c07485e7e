// Stand-in for the host's Sitecore.Data.Fields.TextField: a text field (single-line, multi-line, number).
namespace Sitecore.Data.Fields
{
    public class TextField : CustomField
    {
        public TextField(Field innerField) : base(innerField)
        {
        }
    }
}
