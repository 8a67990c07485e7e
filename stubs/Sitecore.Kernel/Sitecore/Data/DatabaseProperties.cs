// Stand-in for the host's Sitecore.Data.DatabaseProperties: named string properties kept with a database (in memory).
using System.Collections.Concurrent;

namespace Sitecore.Data
{
    /// <summary>
    /// Values last only for the life of this process, while the host stores database properties in
    /// the database itself.
    /// </summary>
    public class DatabaseProperties : Properties.IPropertyStore
    {
        private readonly ConcurrentDictionary<string, string> m_Values = new ConcurrentDictionary<string, string>();

        public string this[string name]
        {
            get => m_Values.TryGetValue(name, out var value) ? value : "";
            set => m_Values[name] = value;
        }

        public int GetIntValue(string name, int defaultValue) => int.TryParse(this[name], out var value) ? value : defaultValue;

        public void SetIntValue(string name, int value) => this[name] = value.ToString();

        public string GetStringValue(string name) => this[name];

        public void SetStringValue(string name, string value) => this[name] = value;
    }
}
