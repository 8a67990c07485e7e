/*
 * Wraps a Sitecore Template behind ITemplate. It passes through the ID, name, standard-values
 * holder, inheritance check, base templates and fields, and wraps returned templates and fields in
 * this framework's wrapper types.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Sitecore.Data;
using Sitecore.Data.Templates;

namespace Aldevel.Framework.Templates
{
    public class TemplateWrapper : ITemplate
    {
        private readonly Template m_SitecoreTemplate;

        public TemplateWrapper(Template p_Template)
        {
            Precondition.NotNull(p_Template, () => p_Template);

            m_SitecoreTemplate = p_Template;
        }

        public string ID
        {
            // The ID is the GUID in the default lower-case form without braces, matching the
            // format of TemplateFieldWrapper.ID.
            get { return m_SitecoreTemplate.ID.Guid.ToString(); }
        }

        public string Name
        {
            get { return m_SitecoreTemplate.Name; }
        }

        public ID StandardValueHolderId
        {
            get { return m_SitecoreTemplate.StandardValueHolderId; }
        }

        public bool InheritsFrom(string p_TemplateId)
        {
            Precondition.NotEmpty(p_TemplateId, () => p_TemplateId);

            return m_SitecoreTemplate.InheritsFrom(p_TemplateId);
        }

        public IEnumerable<ITemplate> GetBaseTemplates()
        {
            // This enumeration is lazy and creates new wrapper objects each time it is enumerated.
            return m_SitecoreTemplate.GetBaseTemplates().Select(template => new TemplateWrapper(template));
        }

        public IEnumerable<ID> GetBaseTemplateIds()
        {
            // Returns the Sitecore IDs directly, unwrapped, unlike GetBaseTemplates.
            return m_SitecoreTemplate.BaseIDs;
        }

        public IEnumerable<ITemplateField> GetFields(bool p_IncludeBaseFields)
        {
            return m_SitecoreTemplate.GetFields(p_IncludeBaseFields).Select(field => new TemplateFieldWrapper(field));
        }
    }
}
