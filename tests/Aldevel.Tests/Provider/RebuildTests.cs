using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Aldevel.AbstractLayer.Communication.Index;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Http;
using Aldevel.SearchProvider.Processors.FetchPageContent;
using Newtonsoft.Json.Linq;
using Sitecore.ContentSearch;
using Sitecore.Data;
using Xunit;

namespace Aldevel.Tests.Provider
{
    /// <summary>
    /// The configured index over the example's items, begun behind the licence check: the host's rebuild, save or delete reaches
    /// the index, whose base checks the licence (refused here) and then runs what these tests run, through the plug-in's cloud client.
    /// </summary>
    public class RebuildTests
    {
        private const string COMPUTED_FIELD = "<documentOptions type=\"Sitecore.ContentSearch.DocumentBuilderOptions, Sitecore.ContentSearch\"><fields hint=\"raw:AddComputedIndexField\">"
            + "<field fieldName=\"relatedtitle\" sourceField=\"Related\" referencedFieldName=\"Title\">Aldevel.SearchProvider.ComputedFields.ReferencedFieldComputedField, Aldevel.SearchProviderBase</field>"
            + "</fields></documentOptions>";

        /// <summary>A page that its web server serves in Latin-1, as the page content fetch receives it.</summary>
        private class LatinPageResponse : IHttpWebResponse
        {
            public string ContentEncoding => "";
            public CookieCollection Cookies => new CookieCollection();
            public WebHeaderCollection Headers { get; } = new WebHeaderCollection { { "Content-Type", "text/html; charset=ISO-8859-1" } };
            public HttpStatusCode StatusCode => HttpStatusCode.OK;
            public string StatusDescription => "OK";
            public void Close() { }
            public Stream GetResponseStream() => new MemoryStream(Encoding.GetEncoding("ISO-8859-1").GetBytes("<p>Café</p>"));
        }

        private static JObject Document(ProviderHost p_Host, string p_ItemId, string p_Language)
        {
            return p_Host.Documents.SingleOrDefault(document => (string) document["id"] == p_ItemId && (string) document["Language"] == p_Language);
        }

        /// <summary>Outside a rebuild, the plug-in's batcher sends its documents when its batch times out.</summary>
        private static void Eventually(Func<bool> p_Condition)
        {
            for (int i = 0; i < 150 && !p_Condition(); i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            Assert.True(p_Condition());
        }

        /// <summary>What the index base's rebuild does past the licence check, with the permissions pushed.</summary>
        internal static void Rebuild(ProviderHost p_Host)
        {
            var index = p_Host.Index;
            var rebuild = new RebuildContext { FieldNameTranslator = (IFieldNameTranslator) index.FieldNameTranslator, IndexName = index.Name, SourceName = index.IndexNamesBuilder.BuildSourceName(), LastRebuildDate = DateTime.UtcNow };
            using (var context = index.CreateUpdateContext())
            {
                index.IndexCommunication.InvalidateSetupRequirements();
                index.IndexCommunication.Initialize();
                index.IndexCommunication.PushAllSecurityEntityExpansions();
                index.IndexCommunication.StartRebuild(rebuild);
                p_Host.Crawler.RebuildFromRoot(context, IndexingOptions.Default);
                index.IndexCommunication.StopRebuild(rebuild);
            }
        }

        [Fact]
        public void Rebuild_PushesADocumentPerItemVersion_WithFieldsComputedFieldsAndPermissions()
        {
            // The example's configured server URL; a rebuild runs outside any request, where the host has no server URL.
            using (var host = new ProviderHost(COMPUTED_FIELD + "<serverUrl>http://127.0.0.1:8080</serverUrl>"))
            {
                // A page two levels below the start item: its URL holds more than one slash.
                var master = Database.GetDatabase("master");
                var about = master.GetItem("/sitecore/content/home/about");
                var team = master.AddItem(new Sitecore.Data.Items.Item(ID.NewID, "team", about.TemplateID, about.ID, master)).AddVersion();
                Rebuild(host);

                Assert.Equal(7, host.Documents.Count());
                JObject home = Document(host, "{A1DE0000-0000-0000-0005-000000000001}", "en");
                Assert.Equal("Welcome", (string) home["title"]);
                Assert.Equal("<p>The home page of the example site.</p>", (string) home["Body"]);
                Assert.Equal("Page", (string) home["_templatename"]);
                Assert.Equal("About us", (string) home["relatedtitle"]);
                Assert.Equal("http://127.0.0.1:8080/about/team?sc_lang=en", (string) Document(host, team.ID.ToString(), "en")["clickableUri"]);
                Assert.Equal("Bienvenue", (string) Document(host, "{A1DE0000-0000-0000-0005-000000000001}", "fr")["title"]);
                var allowed = home["Permissions"].SelectMany(level => level["PermissionSets"]).SelectMany(set => set["AllowedPermissions"]).Select(identity => (string) identity["Identity"]);
                Assert.Equal(new[] { "aldevel_SitecoreAdministrators", "extranet\\Members" }, allowed);
                var denied = Document(host, "{A1DE0000-0000-0000-0005-000000000003}", "en")["Permissions"].SelectMany(level => level["PermissionSets"]).SelectMany(set => set["DeniedPermissions"]);
                Assert.Equal("extranet\\bob", (string) Assert.Single(denied)["Identity"]);
            }
        }

        [Fact]
        public void FetchedPage_KeepsItsCharset_ThroughTheHtmlProcessing()
        {
            byte[] page = new ResponseBinaryDataFetcher().GetBinaryDataWithHtmlProcessing(new LatinPageResponse(), p_Html => p_Html.Replace("<p>", "<p lang=\"fr\">"));
            Assert.Equal("<p lang=\"fr\">Café</p>", Encoding.GetEncoding("ISO-8859-1").GetString(page));
        }

        [Fact]
        public void UpdateAndDelete_OfOneItem_ReachTheCloud()
        {
            using (var host = new ProviderHost())
            {
                var index = host.Index;
                var about = Database.GetDatabase("master").GetItem("/sitecore/content/home/about");
                about.Fields["Title"].Value = "About the example";

                // What the index base's update and delete do past the licence check, for the ids the update strategy hands on.
                using (var context = index.CreateUpdateContext())
                {
                    index.IndexCommunication.InvalidateSetupRequirements();
                    index.IndexCommunication.Initialize();
                    host.Crawler.Update(context, new SitecoreItemUniqueId(about.Uri), IndexingOptions.Default);
                }
                Eventually(() => Document(host, about.ID.ToString(), "fr") != null);
                Assert.Equal("About the example", (string) Document(host, about.ID.ToString(), "en")["title"]);
                Assert.Equal("À propos", (string) Document(host, about.ID.ToString(), "fr")["title"]);

                using (var context = index.CreateUpdateContext())
                {
                    host.Crawler.Delete(context, new SitecoreItemId(about.ID), IndexingOptions.Default);
                }
                Eventually(() => !host.Documents.Any());
            }
        }
    }
}
