// Stand-in for the host's Sitecore.Data.Fields.TemplateFieldSourceField: the source field of a template field.
namespace Sitecore.Data.Fields
{
    public class TemplateFieldSourceField : CustomField
    {
        public TemplateFieldSourceField(Field innerField) : base(innerField)
        {
        }
    }
}
