/*
 * Adapts the static Sitecore TemplateManager to ITemplateManager. Each call checks its arguments
 * and passes the underlying Sitecore database or item to TemplateManager. Any returned Template is
 * wrapped in a TemplateWrapper, and lookups that find no template return null instead of a
 * wrapper.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Sitecore.Data;
using Sitecore.Data.Managers;

namespace Aldevel.Framework.Templates
{
    public class TemplateManagerWrapper : ITemplateManager
    {
        public IEnumerable<ITemplate> GetTemplates(IDatabaseWrapper p_Database)
        {
            Precondition.NotNull(p_Database, () => p_Database);

            // Select is lazy, so wrappers are created only as the caller enumerates, and each
            // enumeration builds new ones.
            return TemplateManager.GetTemplates(p_Database.SitecoreDatabase).Select(template => new TemplateWrapper(template.Value));
        }

        public ITemplate GetTemplate(string p_TemplateId, IDatabaseWrapper p_Database)
        {
            Precondition.NotEmpty(p_TemplateId, () => p_TemplateId);
            Precondition.NotNull(p_Database, () => p_Database);

            var template = TemplateManager.GetTemplate(new ID(p_TemplateId), p_Database.SitecoreDatabase);
            if (template == null)
            {
                return null;
            }

            return new TemplateWrapper(template);
        }

        public ITemplate GetTemplate(IItem p_Item)
        {
            Precondition.NotNull(p_Item, () => p_Item);

            var template = TemplateManager.GetTemplate(p_Item.SitecoreItem);
            if (template == null)
            {
                return null;
            }

            return new TemplateWrapper(template);
        }


        public bool IsTemplate(IItem p_Item)
        {
            Precondition.NotNull(p_Item, () => p_Item);

            // The check runs on the underlying Sitecore item, not on the wrapper.
            return TemplateManager.IsTemplate(p_Item.SitecoreItem);
        }        
    }
}
