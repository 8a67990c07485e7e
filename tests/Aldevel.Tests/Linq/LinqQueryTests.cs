/*
 * Tests the LINQ layer in two ways. Map parses, optimizes and maps queries to the cloud query
 * form, checking constant folding, external sources and refusal of unsupported calls. Search runs
 * whole searches: a ProviderHost serves as the cloud platform, and an HttpListener plays the
 * site's REST endpoint and hands each call to ProxyHttpHandler. Each search first configures proxy
 * settings, then starts the listener, builds a ProviderIndex from the host's index and runs the
 * query through its search context. The hits and the query body the site received are returned
 * together.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.Security;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.CloudPlatformClientBase.CloudObjects;
using Aldevel.CloudPlatformClientBase.CloudObjects.Indexables;
using Aldevel.CloudPlatformClientBase.Communication;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Conversion;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields;
using Aldevel.Framework.SearchService;
using Aldevel.Framework.Security;
using Aldevel.Framework.Sites;
using Aldevel.Framework.Templates;
using Aldevel.Framework.Utils;
using Aldevel.Framework.Utils.Rest;
using Aldevel.Search.Api.Proxy;
using Aldevel.SearchProvider.LinqBase;
using Aldevel.SearchProvider.LinqBase.Helper;
using Aldevel.SearchProvider81u0;
using Aldevel.Tests.Provider;
using Aldevel.Tests.Rest;
using Sitecore.Configuration;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Linq;
using Sitecore.ContentSearch.Linq.Common;
using Sitecore.ContentSearch.SearchTypes;
using Sitecore.ContentSearch.Security;
using Sitecore.Security.Accounts;
using Xunit;
using ProviderIndex = Aldevel.SearchProvider.ProviderIndex;
using ProviderIndexBase = Aldevel.SearchProvider.ProviderIndexBase;
using SearchContextFactory = Aldevel.SearchProvider.SearchContextFactory;

namespace Aldevel.Tests.Linq
{
    public class LinqQueryTests
    {
        /// <summary>
        /// Never enumerated; Map reads only its expression tree.
        /// </summary>
        private static IQueryable<SearchResultItem> Items => new SearchResultItem[0].AsQueryable();

        // Parses, optimizes and maps a query as the search context does, with the parser and the
        // mapper the providers load by name from Aldevel.SearchProvider.Linq.
        private static AldevelCompositeQuery Map(IQueryable<SearchResultItem> p_Query, AldevelQueryMapperOptions p_Options = null)
        {
            var translator = new AldevelFieldNameTranslator();
            var parser = ExpressionParserProvider.Current.GetExpressionParser(typeof(SearchResultItem), typeof(SearchResultItem), translator);
            var configuration = new AldevelIndexConfiguration(new AldevelReflectionFactory(), new AuthenticationManagerWrapper(), new ConfigurationValueEncrypter(),
                new SiteContextFactoryWrapper(), new AddComputedIndexFieldAccessor());
            var mapper = QueryMapperProvider.Current.GetQueryMapper(translator, null, new AldevelIndexFieldStorageValueFormatter(), new QueryHelperWrapper(),
                p_Options ?? new AldevelQueryMapperOptions(), new FieldTypeResolver(configuration), new DatabaseWrapper((Sitecore.Data.Database)null), new TemplateManagerWrapper());
            // Fails early if the provider resolved a mapper from another assembly.
            Assert.Equal("Aldevel.SearchProvider.Linq", mapper.GetType().Assembly.GetName().Name);
            // Parse, then optimize, then map: constant predicates are folded before the mapper
            // sees them.
            return mapper.MapQuery(new AldevelQueryOptimizer().Optimize(parser.Parse(p_Query.Expression)));
        }

        /// <summary>
        /// A site developer's query through the index's search context, as the program joins the index to its base (with the
        /// configured index's crawlers); the site at the configured server URL hands its REST endpoint's call to the proxy as the
        /// user the call names. Gives the results and the query the site was sent.
        /// </summary>
        private static SearchResults<SearchResultItem> Search(ProviderHost p_Host, string p_Site, SearchSecurityOptions p_SecurityOptions,
            Func<IQueryable<SearchResultItem>, IQueryable<SearchResultItem>> p_Query, out string p_Sent)
        {
            var settings = Factory.GetConfigNode("settings");
            // Three settings are added to the loaded config. The server URL is taken from
            // configuration, the proxy's search API points at the cloud endpoint setting, and the
            // proxy API key matches the host's key.
            foreach (var setting in new[] { "Aldevel.Url.UseServerUrlFromConfiguration=true", "Aldevel.Proxy.SearchApiUri=" + Settings.GetSetting("Aldevel.Cloud.PlatformEndpointUri"), "Aldevel.Proxy.ApiKey=key-1234" })
            {
                var node = settings.OwnerDocument.CreateElement("setting");
                node.SetAttribute("name", setting.Split('=')[0]);
                node.SetAttribute("value", setting.Split('=')[1]);
                settings.AppendChild(node);
            }
            string sent = null;
            var listener = new HttpListener();
            listener.Prefixes.Add(p_Site);
            listener.Start();
            // Serves exactly one call. It reads the query body, takes the user from the decrypted
            // forms cookie, runs the proxy handler for the host's organization, and copies its
            // status and body back.
            Task.Run(() =>
            {
                var call = listener.GetContext();
                sent = new StreamReader(call.Request.InputStream).ReadToEnd();
                string user = FormsAuthentication.Decrypt(call.Request.Cookies[FormsAuthentication.FormsCookieName].Value).Name;
                var context = new ProxyHttpHandlerTests.Context(call.Request.Url.Query, sent, call.Request.ContentType, user);
                new ProxyHttpHandler { OrganizationId = p_Host.Organization.Id }.ProcessRequest(context);
                call.Response.StatusCode = context.Response.StatusCode;
                ((MemoryStream) context.Response.OutputStream).WriteTo(call.Response.OutputStream);
                call.Response.Close();
            });
            // Set for the search's web code and reset to null once the context is disposed.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");

            var index = p_Host.Index;
            // The base shares the host index's crawlers, and the new index reuses its
            // configuration and property store. Initialize must run before a search context is
            // created from it.
            var indexBase = new ProviderIndexBase(index.Name) { Crawlers = index.Crawlers };
            var searchIndex = new ProviderIndex(indexBase, new SearchIndexSummary81u0(indexBase)) { Configuration = index.Configuration, PropertyStore = index.PropertyStore };
            searchIndex.Initialize();
            SearchResults<SearchResultItem> results;
            using (var context = new SearchContextFactory().Create(searchIndex, indexBase, p_SecurityOptions))
            {
                // GetResults runs the query, which makes the single HTTP call the listener
                // handles.
                results = p_Query(context.GetQueryable<SearchResultItem>()).GetResults();
            }
            AppDomain.CurrentDomain.SetData(".appVPath", null);
            listener.Stop();
            p_Sent = sent;
            return results;
        }

        [Fact]
        public void LinqQuery_ThroughTheIndexsSearchContext_IsSentToTheCloudAndMappedBack()
        {
            // A free loopback port for the listener that acts as the site.
            string site = "http://127.0.0.1:" + ProxyHttpHandlerTests.FreePort() + "/";
            using (var host = new ProviderHost("<serverUrl>" + site + "</serverUrl>"))
            {
                // Documents pushed to the cloud replacement by the plug-in's cloud client, as its documents handler sends a batch.
                var index = host.Index;
                // Four documents go to a PUSH source under translated metadata names: category,
                // rank and kind. They are uploaded as one file and then sent as a batch.
                var client = new CloudPlatformClientFactory().GetCloudPlatformClient(((AldevelIndexConfiguration) index.Configuration).CloudPlatformConfiguration);
                var translator = (IFieldNameTranslator) index.FieldNameTranslator;
                string source = index.IndexNamesBuilder.BuildSourceName();
                client.AddSource(new CloudSourceConfig { Name = source, SourceType = "PUSH" });
                var batch = new CloudIndexableBatch();
                foreach (string[] document in new[] { new[] { "Alpha", "news", "1", "x" }, new[] { "Beta", "news", "3", "y" }, new[] { "Gamma", "news", "2", "y" }, new[] { "Delta", "blog", "4", "x" } })
                {
                    batch.AddOrUpdateDocument(new CloudIndexableDocument { DocumentId = "doc://" + document[0], Title = document[0], OrderingId = 1, Metadata =
                        { [translator.TranslateToAldevelFormat("category")] = document[1], [translator.TranslateToAldevelFormat("rank")] = document[2], [translator.TranslateToAldevelFormat("kind")] = document[3] } });
                }
                FileUploadInfo upload = client.GetFileUploadInfo();
                client.UploadFile(upload.UploadUri, Encoding.UTF8.GetBytes(new JsonSerializer().SerializeToString(batch)));
                client.SendDocumentBatch(source, upload);

                string sent;
                // Worked trace: the news documents are Alpha (rank 1, x), Beta (3, y) and Gamma
                // (2, y). Descending rank with Take(2) gives Beta and Gamma, the total is 3, and
                // faceting kind over all three gives y:2 and x:1.
                SearchResults<SearchResultItem> results = Search(host, site, SearchSecurityOptions.DisableSecurityCheck,
                    items => items.Where(item => item["category"] == "news").OrderByDescending(item => item["rank"]).Take(2).FacetOn(item => item["kind"]), out sent);

                var query = HttpUtility.ParseQueryString(sent);
                // The filter field is translated with the second argument set to true.
                Assert.Equal("(" + translator.TranslateToAldevelFormat("category", true) + "==\"news\")", query["q"]);
                Assert.Equal(translator.TranslateToAldevelFormat("rank", true) + " descending", query["sortCriteria"]);
                // Take(2) becomes the numberOfResults parameter.
                Assert.Equal("2", query["numberOfResults"]);
                Assert.Equal(new[] { "Beta", "Gamma" }, results.Hits.Select(hit => hit.Document["title"]));
                Assert.Equal(3, results.TotalSearchResults);
                Assert.Equal(new[] { "y:2", "x:1" }, results.Facets.Categories.Single().Values.Select(value => value.Name + ":" + value.AggregateCount));
            }
        }

        [Fact]
        public void SearchResultItemQuery_OverRebuiltItems_FindsThemByAnItemFieldWithFacets()
        {
            string site = "http://127.0.0.1:" + ProxyHttpHandlerTests.FreePort() + "/";
            using (var host = new ProviderHost("<serverUrl>" + site + "</serverUrl>"))
            {
                // Indexes the example items into the host's organization before searching.
                RebuildTests.Rebuild(host);

                // A member of extranet\Members, which may read the items.
                SearchResults<SearchResultItem> results;
                // With security checks on, the search runs as this user.
                using (new UserSwitcher("extranet\\bob", true))
                {
                    results = Search(host, site, SearchSecurityOptions.EnableSecurityCheck, items => items.Where(item => item["Rank"] == "5").FacetOn(item => item["Title"]), out _);
                }

                // Expected hits: the about item in both of its languages, each with its own Title
                // as a facet value counted once.
                Assert.Equal(new[] { "about:en", "about:fr" }, results.Hits.Select(hit => hit.Document.Name + ":" + hit.Document.Language));
                Assert.Equal(new[] { "About us:1", "À propos:1" }, results.Facets.Categories.Single().Values.Select(value => value.Name + ":" + value.AggregateCount));
            }
        }

        [Fact]
        public void KnownPredicates_AreFoldedBeforeMapping()
        {
            // A false predicate folds to NOT @sysuri. A true left operand of || folds the whole
            // predicate to @sysuri and drops the title comparison.
            Assert.Equal("NOT @sysuri", Map(Items.Where(item => false)).Params.Expression);
            Assert.Equal("@sysuri", Map(Items.Where(item => true || item["title"] == "Home")).Params.Expression);
        }

        [Fact]
        public void ExternalSources_AreMatchedBesideTheQuery()
        {
            // The mapped expression without external sources, used as the left side of the
            // expected OR.
            string expression = Map(Items.Where(item => item["title"] == "Home")).Params.Expression;

            var query = Map(Items.Where(item => item["title"] == "Home"), new AldevelQueryMapperOptions { ExternalSources = new[] { "web" } }).Params;

            Assert.Equal("(" + expression + " OR (@syssource=\"web\"))", query.Expression);
        }

        [Fact]
        public void UnsupportedExpression_IsRefused()
        {
            // Calling Trim on a field value inside the predicate is refused during mapping.
            Assert.Throws<NotSupportedException>(() => Map(Items.Where(item => item["title"].Trim() == "Home")));
        }
    }
}
