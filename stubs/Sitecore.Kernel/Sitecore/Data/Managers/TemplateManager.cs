// Stand-in for the host's Sitecore.Data.Managers.TemplateManager: finds templates, which are the items of a database based on the template template.
using System.Collections.Generic;
using System.Linq;
using Sitecore.Data.Items;
using Sitecore.Data.Templates;

namespace Sitecore.Data.Managers
{
    /// <summary>
    /// Finds templates by scanning a database's items, in the context language, for those based on
    /// the template template.
    /// </summary>
    public static class TemplateManager
    {
        public static Dictionary<ID, Template> GetTemplates(Database database)
        {
            return database.GetAllItems(Context.Language)
                .Where(item => item.TemplateID == TemplateIDs.Template)
                .ToDictionary(item => item.ID, item => new Template(item));
        }

        public static Template GetTemplate(ID templateId, Database database)
        {
            var item = database?.GetItem(templateId);
            return item == null || item.TemplateID != TemplateIDs.Template ? null : new Template(item);
        }

        public static Template GetTemplate(Item item) => item == null ? null : GetTemplate(item.TemplateID, item.Database);

        public static bool IsTemplate(Item item) => item != null && item.TemplateID == TemplateIDs.Template;
    }
}
