namespace Aldevel.SearchProvider.Configuration
{
    using System.Xml;

    /// <summary>
    /// The default configuration loader based on the .Net XmlDocument object model.
    /// </summary>
    internal class ConfigurationLoader : IConfigurationLoader
    {
        /// <see cref="IConfigurationLoader.Load"/>
        public XmlDocument Load(string p_Path)
        {
            XmlDocument returnDocument = new XmlDocument();
            // With no resolver, loading does not fetch external resources referenced by the
            // document.
            returnDocument.XmlResolver = null;
            returnDocument.Load(p_Path);
            return returnDocument;
        }
    }
}
