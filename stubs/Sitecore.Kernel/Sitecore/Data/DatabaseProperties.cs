// Stand-in for the host's Sitecore.Data.DatabaseProperties: named string properties kept with a database, in memory or, where the
// database's config names a properties file, in that file too (read when the database is made, written at each change) so they
// last across restarts as the host's database keeps them.
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Sitecore.Data
{
    public class DatabaseProperties : Properties.IPropertyStore
    {
        private readonly ConcurrentDictionary<string, string> m_Values = new ConcurrentDictionary<string, string>();
        private readonly string m_File;

        public DatabaseProperties()
        {
        }

        /// <summary>Properties kept in the file (an XML list of property elements), read now if it exists.</summary>
        public DatabaseProperties(string file)
        {
            m_File = file;
            if (File.Exists(file))
            {
                foreach (var property in XDocument.Load(file).Root.Elements("property"))
                {
                    m_Values[(string) property.Attribute("name")] = property.Value;
                }
            }
        }

        public string this[string name]
        {
            get => m_Values.TryGetValue(name, out var value) ? value : "";
            set
            {
                m_Values[name] = value;
                Save();
            }
        }

        public int GetIntValue(string name, int defaultValue) => int.TryParse(this[name], out var value) ? value : defaultValue;

        public void SetIntValue(string name, int value) => this[name] = value.ToString();

        public string GetStringValue(string name) => this[name];

        public void SetStringValue(string name, string value) => this[name] = value;

        private void Save()
        {
            if (m_File == null)
            {
                return;
            }
            lock (m_Values)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(m_File));
                new XElement("properties", m_Values.OrderBy(pair => pair.Key).Select(pair => new XElement("property", new XAttribute("name", pair.Key), pair.Value))).Save(m_File);
            }
        }
    }
}
