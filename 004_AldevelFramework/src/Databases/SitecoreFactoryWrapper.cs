using System.Collections.Generic;
using System.Xml;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Sites;
using Aldevel.Framework.Utils;
using Sitecore.Configuration;
using Sitecore.Data;
using Sitecore.Sites;

namespace Aldevel.Framework.Databases
{
    /// <summary>
    /// Wrapper of the static class Sitecore.Configuration.Factory class
    /// </summary>
    public class SitecoreFactoryWrapper : ISitecoreFactory
    {
        /// <summary>
        /// Wrapper of the Sitecore.Configuration.Factory.CreateObject. Create an instance of an object using the XML configuration node.
        /// </summary>
        public T CreateObject<T>(XmlNode p_ConfigNode) where T : class
        {
            Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);

            return Factory.CreateObject<T>(p_ConfigNode);
        }

        /// <summary>
        /// Wrapper of the Sitecore.Configuration.Factory.CreateObject. Create an instance of an object using the XML configuration node.
        /// </summary>
        public object CreateObject(XmlNode p_ConfigNode)
        {
            Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);

            // Passing false lets Factory.CreateObject return null instead of throwing when the
            // object cannot be created.
            return Factory.CreateObject(p_ConfigNode, false);
        }

        /// <summary>
        /// Wrapper of the Sitecore.Configuration.Factory.CreateObject. Create an instance of an object using an XML path. 
        /// </summary>
        public object CreateObject(string p_XmlPath)
        {
            Precondition.NotEmpty(p_XmlPath, () => p_XmlPath);

            // With false, a missing path yields null rather than an exception.
            return Factory.CreateObject(p_XmlPath, false);
        }

        /// <summary>
        /// Wrapper of the Sitecore.Configuration.Factory.GetConfiguration. Gets the configuration file.
        /// </summary>
        public XmlDocument GetConfiguration()
        {
            return Factory.GetConfiguration();
        }

        /// <summary>
        /// Wrapper of the Sitecore.Configuration.Factory.GetConfigNode. Gets the XML configuration node.
        /// </summary>
        public XmlNode GetConfigNode(string p_XmlPath)
        {
            Precondition.NotEmpty(p_XmlPath, () => p_XmlPath);

            return Factory.GetConfigNode(p_XmlPath);
        }

        /// <summary>
        /// Wrapper of the Sitecore.Configuration.Factory.GetConfigNodes. Gets the XML configuration nodes.
        /// </summary>
        public XmlNodeList GetConfigNodes(string p_XmlPath)
        {
            Precondition.NotEmpty(p_XmlPath, () => p_XmlPath);

            return Factory.GetConfigNodes(p_XmlPath);
        }

        /// <summary>
        /// Wrapper of the Sitecore.Configuration.Factory.GetDatabase. Returns an object with a name specified in XML
        /// </summary>
        public IDatabaseWrapper GetDatabase(string p_DatabaseName)
        {
            Precondition.NotEmpty(p_DatabaseName, () => p_DatabaseName);

            // The provider receives the Factory result as is. Whether it creates or reuses a
            // wrapper is decided there.
            return DatabaseWrapperProvider.GetInstance(Factory.GetDatabase(p_DatabaseName));
        }

        /// <summary>
        /// Wrapper of the Sitecore.Configuration.Factory.GetDatabaseNames. Gets all database names.
        /// </summary>
        public IEnumerable<string> GetDatabaseNames()
        {
            return Factory.GetDatabaseNames();
        }

        /// <summary>
        /// Wrapper of the Sitecore.Configuration.Factory.GetMasterVariablesReplacer. Gets the substitution configuration file.
        /// </summary>
        public MasterVariablesReplacer GetMasterVariablesReplacer()
        {
            return Factory.GetMasterVariablesReplacer();
        }

        /// <summary>
        /// Wrapper of the Sitecore.Configuration.Factory.GetSite. Gets the site specified by name.
        /// </summary>
        public ISiteContext GetSite(string p_SiteName)
        {
            Precondition.NotEmpty(p_SiteName, () => p_SiteName);

            // Returns null rather than a wrapper when no site has this name.
            SiteContextWrapper siteContext = null;
            SiteContext site = Factory.GetSite(p_SiteName);

            if (site != null)
            {
                siteContext = new SiteContextWrapper(site);
            }

            return siteContext;
        }

        /// <summary>
        /// Wrapper of the Sitecore.Configuration.Factory.GetSiteNames. Gets the names of all sites.
        /// </summary>
        public IEnumerable<string> GetSiteNames()
        {
            return Factory.GetSiteNames();
        }

        /// <summary>
        /// Wrapper of the Sitecore.Configuration.Factory.Reset. Resets the factory and discards all cached configuration settings.
        /// </summary>
        public void Reset()
        {
            // Affects the process-wide Factory state, not just this wrapper instance.
            Factory.Reset();
        }
    }
}
