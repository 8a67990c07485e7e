using System.Xml;

namespace Aldevel.SearchProvider.Configuration
{
    /// <summary>
    /// Reads configuration values from, and writes them to, the XML of a configuration file.
    /// </summary>
    public interface IConfigurationValuesXmlHandler<T>
    {
        T Read(XmlDocument p_Content);

        void Update(XmlDocument p_Content, T p_Values);
    }
}
