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
                var rule = new Rule<T>
                {
                    UniqueId = ID.TryParse(element.GetAttribute("uid"), out uid) ? uid : ID.NewID,
                    Name = element.GetAttribute("name"),
                    Condition = ParseCondition<T>(database, element.SelectSingleNode("conditions/*") as XmlElement)
                };
                foreach (XmlElement action in element.SelectNodes("actions/action"))
                {
                    rule.Actions.Add(Create<Actions.RuleAction<T>>(database, action));
                }
                list.Rules.Add(rule);
            }
            return list;
        }
    
        // <and>/<or> hold two conditions, <not> one; a <condition> (or <action>) names by its "id" the
        // definition item whose "Type" field gives the class; its other attributes set the properties.
        private static Conditions.RuleCondition<T> ParseCondition<T>(Database database, XmlElement element) where T : RuleContext
        {
            if (element == null) return null;
            var children = new System.Collections.Generic.List<Conditions.RuleCondition<T>>();
            foreach (XmlNode child in element.ChildNodes)
            {
                if (child is XmlElement) children.Add(ParseCondition<T>(database, (XmlElement)child));
            }
            Conditions.RuleCondition<T> condition;
            switch (element.Name)
            {
                case "and": condition = new Conditions.AndCondition<T>(children[0], children[1]); break;
                case "or": condition = new Conditions.OrCondition<T>(children[0], children[1]); break;
                case "not": condition = new Conditions.NotCondition<T>(children[0]); break;
                default: condition = Create<Conditions.RuleCondition<T>>(database, element); break;
            }
            return element.GetAttribute("except") == "true" ? new Conditions.NotCondition<T>(condition) : condition;
        }

        private static TResult Create<TResult>(Database database, XmlElement element) where TResult : class
        {
            var definition = database.GetItem(element.GetAttribute("id"));
            var type = System.Type.GetType(definition["Type"], true);
            if (type.IsGenericTypeDefinition) type = type.MakeGenericType(typeof(TResult).GetGenericArguments());
            var instance = (TResult)System.Activator.CreateInstance(type);
            foreach (XmlAttribute attribute in element.Attributes)
            {
                var property = type.GetProperty(attribute.Name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase);
                if (property == null || !property.CanWrite || attribute.Name == "id") continue;
                object value = attribute.Value;
                if (property.PropertyType == typeof(ID)) value = ID.Parse(attribute.Value);
                else if (property.PropertyType != typeof(string)) value = System.Convert.ChangeType(attribute.Value, property.PropertyType, System.Globalization.CultureInfo.InvariantCulture);
                property.SetValue(instance, value);
            }
            return instance;
        }
    }
}
