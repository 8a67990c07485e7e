// Stand-in for the host's item storage: loads a database's items from a plain XML data file of nested
// <item id name template> elements holding <field name|id [language]> values and <access account type right permission propagation> rules.
using System.Linq;
using System.Xml;
using Sitecore.Data.Items;
using Sitecore.Globalization;
using Sitecore.Security.AccessControl;
using Sitecore.Security.Accounts;

namespace Sitecore.Data
{
    public static class ItemDataFile
    {
        public static void Load(Database database, string path)
        {
            var document = new XmlDocument();
            document.Load(path);
            foreach (var node in document.DocumentElement.ChildNodes.OfType<XmlElement>().Where(node => node.LocalName == "item"))
            {
                LoadItem(database, node, ID.Null);
            }
        }

        // Templates come before the items that use them, so a template may be named by its path.
        private static void LoadItem(Database database, XmlElement node, ID parentId)
        {
            var template = node.GetAttribute("template");
            var templateId = ID.TryParse(template, out var id) ? id : database.GetItem(template)?.ID ?? TemplateIDs.Folder;
            var item = database.AddItem(new Item(ID.TryParse(node.GetAttribute("id"), out id) ? id : ID.NewID, node.GetAttribute("name"), templateId, parentId, database));
            var fields = node.ChildNodes.OfType<XmlElement>().Where(child => child.LocalName == "field").ToList();
            foreach (var field in fields.Where(field => !field.HasAttribute("language")))
            {
                SetField(item, field);
            }
            foreach (var language in fields.Where(field => field.HasAttribute("language")).GroupBy(field => field.GetAttribute("language")))
            {
                var version = database.GetItem(item.ID, Language.Parse(language.Key)).AddVersion();
                foreach (var field in language)
                {
                    SetField(version, field);
                }
            }
            item.AccessRules = new AccessRuleCollection(node.ChildNodes.OfType<XmlElement>().Where(child => child.LocalName == "access").Select(rule => AccessRule.Create(
                rule.GetAttribute("type") == "user" ? (Account)User.FromName(rule.GetAttribute("account"), true) : Role.FromName(rule.GetAttribute("account")),
                AccessRight.FromName(rule.GetAttribute("right")),
                rule.GetAttribute("propagation") == "entity" ? PropagationType.Entity : rule.GetAttribute("propagation") == "descendants" ? PropagationType.Descendants : PropagationType.Any,
                rule.GetAttribute("permission") == "deny" ? SecurityPermission.DenyAccess : SecurityPermission.AllowAccess)));
            foreach (var child in node.ChildNodes.OfType<XmlElement>().Where(child => child.LocalName == "item"))
            {
                LoadItem(database, child, item.ID);
            }
        }

        private static void SetField(Item item, XmlElement field)
        {
            if (ID.TryParse(field.GetAttribute("id"), out var fieldId))
            {
                item[fieldId] = field.InnerText;
            }
            else
            {
                item[field.GetAttribute("name")] = field.InnerText;
            }
        }
    }
}
