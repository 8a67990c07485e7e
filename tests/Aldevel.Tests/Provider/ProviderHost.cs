using System;
using System.IO;
using System.Linq;
using Aldevel.Framework.Connection;
using Aldevel.SearchProvider;
using Aldevel.Tests.Host;
using CloudPlatform;
using Newtonsoft.Json.Linq;
using Sitecore.Configuration;
using Sitecore.ContentSearch;
using Sitecore.Security.Domains;

namespace Aldevel.Tests.Provider
{
    /// <summary>
    /// The cloud replacement on a free loopback port, and a host whose config is the plug-in's own include configs, the example's
    /// items in master and a test include pointing the plug-in at the replacement; the config loaded before comes back on Dispose.
    /// </summary>
    internal sealed class ProviderHost : IDisposable
    {
        private readonly StandInProviders m_Providers;
        private readonly string m_PreviousRoot = Factory.SiteRoot;
        private readonly Server m_Server = new Server("127.0.0.1", Rest.ProxyHttpHandlerTests.FreePort());

        public ProviderHost(string p_IndexConfiguration = "")
        {
            // An organization of its own: the plug-in caches cloud resources by organization, across hosts.
            string organization = "org" + Guid.NewGuid().ToString("N");
            Organization = m_Server.Store.AddOrganization(organization, "Test");
            m_Server.Start();
            string root = Path.Combine(Path.GetTempPath(), "provider-" + Path.GetRandomFileName());
            CopyPlugin(root);
            Directory.CreateDirectory(Path.Combine(root, "App_Config", "Include", "Test"));
            File.WriteAllText(Path.Combine(root, "App_Config", "Sitecore.config"), "<sitecore><settings>"
                + "<setting name=\"Aldevel.Cloud.PlatformEndpointUri\" value=\"" + m_Server.BaseUri + "\" /><setting name=\"Aldevel.Cloud.IndexingEndpointUri\" value=\"" + m_Server.BaseUri + "\" />"
                // The rebuild's end would wait for its documents to be searchable through the site's REST endpoint, which this host has not.
                + "<setting name=\"Aldevel.Indexing.CommittedDocumentsPollingEnabled\" value=\"false\" /><setting name=\"Aldevel.Indexing.DeletedDocumentsPollingEnabled\" value=\"false\" />"
                + "</settings><databases><database id=\"core\" /><database id=\"master\" dataFile=\"/App_Data/items.xml\" /><database id=\"web\" dataFile=\"/App_Data/items.xml\" /></databases>"
                + "<sites><site name=\"website\" rootPath=\"/sitecore/content\" startItem=\"/home\" database=\"master\" language=\"en\" /></sites>"
                + "<domains><domain name=\"sitecore\"><user name=\"admin\" password=\"b\" administrator=\"true\" /></domain>"
                + "<domain name=\"extranet\"><role name=\"Members\" /><user name=\"bob\" password=\"b\" roles=\"extranet\\Members\" /></domain></domains>"
                + "<contentSearch><configuration><indexes /></configuration></contentSearch></sitecore>");
            File.WriteAllText(Path.Combine(root, "App_Config", "Include", "Test", "Test.config"), "<configuration><sitecore><aldevel>"
                + "<cloudPlatformConfiguration><organizationId>" + organization + "</organizationId><apiKey>key-1234</apiKey><cloudPlatformUri>" + m_Server.BaseUri + "</cloudPlatformUri>"
                + "<indexingEndpointUri>" + m_Server.BaseUri + "</indexingEndpointUri></cloudPlatformConfiguration>"
                + "<defaultIndexConfiguration><sitecoreUsername>sitecore\\admin</sitecoreUsername><sitecorePassword>b</sitecorePassword>" + p_IndexConfiguration
                // The test process has no membership provider to check the account against.
                + "<securityConfiguration type=\"Aldevel.Framework.Configuration.SecurityConfiguration, Aldevel.Framework\"><skipSitecoreLoginCheck>true</skipSitecoreLoginCheck></securityConfiguration>"
                + "</defaultIndexConfiguration></aldevel></sitecore></configuration>");
            Factory.Load(root);
            DomainManager.Reset();
            // The host runs indexing with a context database (the analytics fields read their profiles from it).
            Sitecore.Context.Database = Factory.GetDatabase("master");
            m_Providers = new StandInProviders();
            Index = (ProviderIndex) ContentSearchManager.GetIndex("aldevel_master_index");
        }

        public Organization Organization { get; }

        /// <summary>The organization's documents, copied under the lock the replacement answers under.</summary>
        public JObject[] Documents
        {
            get
            {
                lock (m_Server.Store)
                {
                    return Organization.AllDocuments.ToArray();
                }
            }
        }

        public ProviderIndex Index { get; }

        public SitecoreItemCrawler Crawler => Index.Crawlers.OfType<SitecoreItemCrawler>().Single();

        /// <summary>The plug-in's search provider, cloud client and REST include configs as shipped, and the example's items in App_Data, copied into a host's folder.</summary>
        internal static void CopyPlugin(string p_Root)
        {
            var repository = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(repository.FullName, "App_Config", "Include", "Aldevel")))
            {
                repository = repository.Parent;
            }
            string include = Path.Combine(p_Root, "App_Config", "Include", "Aldevel");
            Directory.CreateDirectory(include);
            Directory.CreateDirectory(Path.Combine(p_Root, "App_Data"));
            File.Copy(Path.Combine(repository.FullName, "example", "site", "App_Data", "items.xml"), Path.Combine(p_Root, "App_Data", "items.xml"));
            foreach (string name in new[] { "Aldevel.SearchProvider.config", "Aldevel.CloudPlatformClient.config", "Aldevel.SearchProvider.Rest.config" })
            {
                File.Copy(Path.Combine(repository.FullName, "App_Config", "Include", "Aldevel", name), Path.Combine(include, name));
            }
        }

        /// <summary>The config loaded before (or, where there was none, an empty one), with its databases and domains afresh.</summary>
        internal static void LoadPrevious(string p_PreviousRoot)
        {
            if (!File.Exists(Path.Combine(p_PreviousRoot, "App_Config", "Sitecore.config")))
            {
                p_PreviousRoot = Path.Combine(Path.GetTempPath(), "provider-" + Path.GetRandomFileName());
                Directory.CreateDirectory(Path.Combine(p_PreviousRoot, "App_Config"));
                File.WriteAllText(Path.Combine(p_PreviousRoot, "App_Config", "Sitecore.config"), "<sitecore><settings /></sitecore>");
            }
            Factory.Load(p_PreviousRoot);
            DomainManager.Reset();
        }

        public void Dispose()
        {
            m_Server.Stop();
            m_Providers.Dispose();
            LoadPrevious(m_PreviousRoot);
            Sitecore.Context.Database = null;
            // The plug-in keeps its state in the core database: other tests get a fresh one. Its critical error handler, bound to the
            // first core database for the process, forgets the errors met here (such as the refused licence), as after a restart.
            new Sitecore.Data.Database("core");
            CriticalExceptionHandler.Instance.ResetDelay();
        }
    }
}
