// Stand-in for the host's Sitecore.Data.Fields.XmlField: a field whose value is one XML element; its attributes are read by name.
using System.Xml;

namespace Sitecore.Data.Fields
{
    public class XmlField : CustomField
    {
        public XmlField(Field innerField) : base(innerField)
        {
        }

        /// <summary>The value as a document; empty when the value is no XML.</summary>
        public XmlDocument Xml
        {
            get
            {
                var document = new XmlDocument();
                try { document.LoadXml(Value ?? ""); }
                catch (XmlException) { document = new XmlDocument(); }
                return document;
            }
        }

        public string GetAttribute(string name) => Xml.DocumentElement?.GetAttribute(name) ?? "";
    }
}
