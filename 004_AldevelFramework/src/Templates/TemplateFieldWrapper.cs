/*
 * Exposes a Sitecore TemplateField through ITemplateField as ID, name and type strings, read from
 * the wrapped field on each access.
 */
using Aldevel.Framework.CNL;
using Sitecore.Data.Templates;

namespace Aldevel.Framework.Templates
{
    public class TemplateFieldWrapper : ITemplateField
    {
        private readonly TemplateField m_RealTemplateField;

        public TemplateFieldWrapper(TemplateField p_TemplateField)
        {
            Precondition.NotNull(p_TemplateField, () => p_TemplateField);

            m_RealTemplateField = p_TemplateField;
        }

        public string ID
        {
            // The ID is the field's GUID in the default lower-case form, without braces.
            get { return m_RealTemplateField.ID.Guid.ToString(); }
        }

        public string Name
        {
            get { return m_RealTemplateField.Name; }
        }

        public string Type
        {
            get { return m_RealTemplateField.Type; }
        }
    }
}
