/*
 * Wraps Sitecore configuration-driven object creation and lookup. It builds objects from an
 * XmlNode or a config path, returns the configuration document and its nodes, finds databases and
 * sites by name, gives the master variables replacer, and offers a Reset.
 */
using System.Collections.Generic;
using System.Xml;
using Aldevel.Framework.Sites;
using Sitecore.Data;

namespace Aldevel.Framework.Databases
{
    public interface ISitecoreFactory
    {
        /// <summary>
        /// The class constraint limits T to reference types.
        /// </summary>
        T CreateObject<T>(XmlNode p_XmlNode) where T : class;
        object CreateObject(XmlNode p_XmlNode);
        object CreateObject(string p_XmlPath);
        XmlDocument GetConfiguration();
        XmlNode GetConfigNode(string p_XmlPath);
        XmlNodeList GetConfigNodes(string p_XmlPath);
        IDatabaseWrapper GetDatabase(string p_DatabaseName);
        IEnumerable<string> GetDatabaseNames();
        MasterVariablesReplacer GetMasterVariablesReplacer();
        ISiteContext GetSite(string p_SiteName);
        IEnumerable<string> GetSiteNames();

        void Reset();
    }
}
