// Stand-in for the host's Sitecore.Rules.RuleFactory: parses the XML of a rules field (<ruleset><rule uid="..." name="...">...</rule></ruleset>).
using System.Xml;
using Sitecore.Data;

namespace Sitecore.Rules
{
    public static class RuleFactory
    {
        public static RuleList<T> ParseRules<T>(Database database, string rulesXml) where T : RuleContext
        {
            var list = new RuleList<T>();
            var document = new XmlDocument();
            document.LoadXml(rulesXml);
            foreach (XmlElement element in document.SelectNodes("//rule"))
            {
                ID uid;
                list.Rules.Add(new Rule<T>
                {
                    UniqueId = ID.TryParse(element.GetAttribute("uid"), out uid) ? uid : ID.NewID,
                    Name = element.GetAttribute("name")
                });
            }
            return list;
        }
    }
}
