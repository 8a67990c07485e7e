/*
 * Exercises the search provider's analytics from end to end. Search and document-view events sent
 * through the aldevelAnalyticsPipeline become page events on the older tracker wrapper, and
 * unknown events are skipped. The trackers are inactive, or refuse use, when analytics is off, and
 * crawler requests are not tracked. Page events turn into xConnect events when the visit ends, and
 * usage-analytics events are posted over HTTP to a local replacement server. Each test first calls
 * StartHost, which reloads the factory from a fresh temp root and rebuilds the master database
 * with the page-event definitions; a tracking session on /home is then started before events run
 * through the pipeline.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using Aldevel.Analytics;
using Aldevel.Analytics.Dms;
using Aldevel.Analytics.Events;
using Aldevel.Analytics.XConnect.Events;
using Aldevel.Analytics.XConnect.Models;
using Aldevel.Framework.Configuration;
using Aldevel.SearchProvider.Pipelines;
using Aldevel.UsageAnalyticsClient;
using CloudPlatform;
using Sitecore;
using Sitecore.Analytics.Data;
using Sitecore.Analytics.Data.Items;
using Sitecore.Configuration;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Pipelines;
using Xunit;
using Tracker = Sitecore.Analytics.Tracker;

namespace Aldevel.Tests.Analytics
{
    /// <summary>
    /// Search events as page events of the host's tracker (older and xDB forms), their xConnect events, and usage-analytics events.
    /// </summary>
    public class AnalyticsTests
    {
        /// <summary>
        /// Ids fixed for the whole test run. The first is the /home page that most tests track; the
        /// second is the Search page-event definition item.
        /// </summary>
        private static readonly Guid s_HomeId = Guid.NewGuid();
        private static readonly Guid s_SearchId = Guid.NewGuid();

        /// <summary>
        /// A host with the plug-in's analytics include config, an analytics endpoint site, and a master database that defines
        /// the "Search", "Search Query Link", "Facet Selection" and "Document Click" page events.
        /// </summary>
        internal static void StartHost(bool p_AnalyticsEnabled)
        {
            // Each call gets its own random temp root, so no call ever reuses the files of an
            // earlier host.
            var root = Path.Combine(Path.GetTempPath(), "an-" + Path.GetRandomFileName());
            var include = Path.Combine(root, "App_Config", "Include", "Aldevel");
            Directory.CreateDirectory(include);
            // The flag is written as its bool text, True or False, into the Xdb.Enabled setting.
            // The analytics site's virtual folder is its own name, which XdbTrackerTests uses to
            // build the endpoint URL.
            File.WriteAllText(Path.Combine(root, "App_Config", "Sitecore.config"), "<sitecore><settings><setting name=\"Xdb.Enabled\" value=\"" + p_AnalyticsEnabled + "\" /></settings>"
                + "<sites><site name=\"" + Aldevel.Framework.AldevelConstants.ANALYTICS_SITE_NAME + "\" virtualFolder=\"/" + Aldevel.Framework.AldevelConstants.ANALYTICS_SITE_NAME + "\" /></sites></sitecore>");
            // The include config is copied from the Analytics folder of the test output, so it
            // must be deployed next to the test assembly.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Analytics", "Aldevel.Analytics.config"), Path.Combine(include, "Aldevel.Analytics.config"));
            Factory.Load(root);
            var database = new Database("master");
            // The root item is added first, so the page-events path is created below it.
            database.AddItem(new Item(ID.NewID, "sitecore", TemplateIDs.Folder, ID.Null, database));
            var folder = database.CreateItemPath(DefinitionItems.PageEventsPath);
            // Search uses the test's own id. The other three definitions take the ids and names
            // from SitecorePageEvents, so lookups through those definitions find these items.
            database.AddItem(new Item(new ID(s_SearchId), "Search", ID.NewID, folder.ID, database));
            database.AddItem(new Item(new ID(SitecorePageEvents.SearchQueryLink.Guid), SitecorePageEvents.SearchQueryLink.Name, ID.NewID, folder.ID, database));
            database.AddItem(new Item(new ID(SitecorePageEvents.FacetSelection.Guid), SitecorePageEvents.FacetSelection.Name, ID.NewID, folder.ID, database));
            database.AddItem(new Item(new ID(SitecorePageEvents.DocumentClick.Guid), SitecorePageEvents.DocumentClick.Name, ID.NewID, folder.ID, database));
            // Clearing the HTTP context and ending any visit left open by a previous test makes
            // each test start tracking from nothing.
            HttpContext.Current = null;
            Tracker.EndVisit();
        }

        /// <summary>
        /// Worker request for the page home whose User-Agent header is the given text. Every other
        /// known header comes from the base request.
        /// </summary>
        private class UserAgentRequest : SimpleWorkerRequest
        {
            private readonly string m_UserAgent;

            public UserAgentRequest(string p_UserAgent) : base("/", Path.GetTempPath(), "home", "", TextWriter.Null)
            {
                m_UserAgent = p_UserAgent;
            }

            public override string GetKnownRequestHeader(int p_Index) => p_Index == HeaderUserAgent ? m_UserAgent : base.GetKnownRequestHeader(p_Index);
        }

        [Fact]
        public void SearchEvent_IsRegisteredOnTheCurrentPage_OfTheOlderTracker()
        {
            StartHost(true);
            Tracker.StartTracking("/home", s_HomeId);
            var tracker = new DmsTrackerWrapper();

            // A searchboxSubmit event with query cats yields a single page event named Search. Its
            // data is the query text, and it belongs to the current visit.
            CorePipeline.Run("aldevelAnalyticsPipeline", new AldevelAnalyticsPipelineArgs(new SearchEvent { ActionCause = "searchboxSubmit", QueryText = "cats", NumberOfResults = 3 }, new SqlEventTracker(tracker)));

            var pageEvent = Assert.Single(tracker.PageEvents);
            Assert.Equal("Search", pageEvent.Name);
            Assert.Equal("cats", pageEvent.Data);
            Assert.Equal(tracker.CurrentVisit.VisitId, pageEvent.VisitId);
        }

        [Fact]
        public void SearchEventFromALink_IsRegisteredAsReceived_ThenAsASearch()
        {
            StartHost(true);
            Tracker.StartTracking("/home", s_HomeId);
            var tracker = new DmsTrackerWrapper();

            // A search started from a link is registered twice: first as the Search Query Link
            // event, then as the Search event. The query is the data of the last one.
            CorePipeline.Run("aldevelAnalyticsPipeline", new AldevelAnalyticsPipelineArgs(new SearchEvent { ActionCause = "searchFromLink", QueryText = "dogs", NumberOfResults = 2 }, new SqlEventTracker(tracker)));

            Assert.Equal(new[] { SitecorePageEvents.SearchQueryLink.Name, "Search" }, tracker.PageEvents.Select(pageEvent => pageEvent.Name));
            Assert.Equal("dogs", tracker.PageEvents.Last().Data);
        }

        [Fact]
        public void DocumentViewEvent_OfAnOpenedDocument_IsRegisteredAsADocumentClick()
        {
            StartHost(true);
            Tracker.StartTracking("/home", s_HomeId);
            var tracker = new DmsTrackerWrapper();

            // A documentOpen view becomes a Document Click page event that carries the document's
            // title as its data.
            CorePipeline.Run("aldevelAnalyticsPipeline", new AldevelAnalyticsPipelineArgs(new DocumentViewEvent { ViewMethod = "documentOpen", Title = "About us" }, new SqlEventTracker(tracker)));

            var pageEvent = Assert.Single(tracker.PageEvents);
            Assert.Equal(SitecorePageEvents.DocumentClick.Name, pageEvent.Name);
            Assert.Equal("About us", pageEvent.Data);
        }

        [Fact]
        public void UnknownPageEvent_IsSkippedByTheEventTracker()
        {
            StartHost(true);
            Tracker.StartTracking("/home", s_HomeId);
            var tracker = new DmsTrackerWrapper();

            // No definition item is named No Such Event, so this tracker records nothing and does
            // not throw.
            new SqlEventTracker(tracker).Track(new PageEventData("No Such Event"));

            Assert.Empty(tracker.PageEvents);
        }

        [Fact]
        public void AnalyticsOff_TrackersAreInactive_AndTheNewerHostsUnavailableTrackerRefusesUse()
        {
            StartHost(false);
            Tracker.StartTracking("/home", s_HomeId);

            // With Xdb.Enabled set to False, StartTracking leaves no current tracker, and the
            // wrapper reports that it is inactive.
            Assert.False(new SqlEventTracker(new DmsTrackerWrapper()).IsActive);
            Assert.Null(Tracker.Current);
            // The xDB-specific types are loaded by name, and the load throws if they are absent.
            // Reading Interaction on the unavailable tracker must throw that assembly's
            // xDBTrackerUnavailableException.
            var unavailable = (Sitecore.Analytics.ITracker) Activator.CreateInstance(Type.GetType("Aldevel.Analytics.xDB.UnavailablexDBTracker, Aldevel.Analytics.xDB.Specific", true));
            Assert.False(unavailable.IsActive);
            Assert.Throws(unavailable.GetType().Assembly.GetType("Aldevel.Analytics.xDB.xDBTrackerUnavailableException"), () => unavailable.Interaction);
        }

        [Fact]
        public void RequestsOfTheSearchProvidersCrawler_AreNotTracked()
        {
            StartHost(true);
            // A request whose user agent is the provider's crawler starts no tracking session,
            // while a browser user agent does.
            HttpContext.Current = new HttpContext(new UserAgentRequest("Aldevel Sitecore Search Provider"));
            Tracker.StartTracking("/home", s_HomeId);
            Assert.Null(Tracker.Current);

            HttpContext.Current = new HttpContext(new UserAgentRequest("Mozilla/5.0"));
            Tracker.StartTracking("/home", s_HomeId);
            HttpContext.Current = null;
            Assert.True(Tracker.Current.IsActive);
        }

        [Fact]
        public void PageEvents_AreStoredAsTheirXConnectEvents_WhenTheVisitEnds()
        {
            StartHost(true);
            Tracker.StartTracking("/home", s_HomeId);
            var interaction = Tracker.Current.Interaction;
            // The facet selection uses the name that AnalyticsPageEvent.FacetSelect maps to, so it
            // gets converted. Its registration time must equal the timestamp of the converted
            // event.
            var facetSelection = interaction.CurrentPage.Register(new PageEventData(AnalyticsPageEvent.FacetSelect.GetSitecorePageEventName()) { Data = "f:v" });
            interaction.CurrentPage.Register(new PageEventData("Search"));

            // Ending the visit is the step that turns the registered page events into xConnect
            // events.
            Tracker.EndVisit();

            // "Search" is not one of the search provider's events: it stays unconverted.
            Assert.Equal(facetSelection.DateTime, Assert.IsType<FacetSelection>(Assert.Single(interaction.Events)).Timestamp);
            // The converted type must also be one of the event types in the provider's xConnect
            // event model.
            Assert.Contains(typeof(FacetSelection), AldevelEventModel.Model.EventTypes);
        }

        [Fact]
        public void PageEventWrapperOfTheNewerHost_TakesTheDefinitionsName_AndTheInteractionAsVisit()
        {
            StartHost(true);
            Tracker.StartTracking("/home", s_HomeId);
            var registered = Tracker.Current.CurrentPage.Register(new PageEventData("Search"));
            // With the registered name blanked, a Search result can only come from the event's
            // definition, not from the page event's own name.
            registered.Name = "";

            var wrapper = (IPageEvent) Activator.CreateInstance(Type.GetType("Aldevel.Analytics.xDB.PageEventDataWrapper, Aldevel.Analytics.xDB.Specific", true), registered);

            Assert.Equal("Search", wrapper.Name);
            // The wrapper's VisitId is the interaction id of the current tracker.
            Assert.Equal(Tracker.Current.Interaction.InteractionId, wrapper.VisitId);
        }

        [Fact]
        public void UsageAnalyticsEvent_IsPostedToTheRestEndpointsAnalyticsService()
        {
            StartHost(true);
            // Binding to port 0 lets the system pick a free port. The port is read and the
            // listener released, so the replacement server can listen on that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            var server = new Server("127.0.0.1", port);
            server.Start();
            try
            {
                var platform = new CloudPlatformConfiguration { OrganizationId = "org" };
                // The logger is created from a platform configuration that carries the
                // organization id and API key. It posts to the server's base URI as its analytics
                // endpoint.
                platform.SetUnencryptedApiKey("key");
                var logger = new UsageAnalyticsLoggerFactory().Create(platform, new RestEndpointConfiguration { AnalyticsUri = server.BaseUri });
                var done = new ManualResetEventSlim();
                var succeeded = false;

                // Posting is asynchronous. The callback records whether the post succeeded and
                // signals the event, and the test waits up to ten seconds for that signal.
                logger.LogCustomEvent(new Aldevel.UsageAnalyticsClient.AnalyticsEvent { Language = "en", EventValue = "Query Count" }, p_Args => { succeeded = p_Args.IsSuccess; done.Set(); });

                Assert.True(done.Wait(10000));
                Assert.True(succeeded);
                // The server keeps each posted JSON body. Its eventValue and language keys must
                // match the properties of the event.
                var posted = Assert.Single(server.Store.AnalyticsEvents);
                Assert.Equal("Query Count", (string) posted["eventValue"]);
                Assert.Equal("en", (string) posted["language"]);
            }
            finally
            {
                // Stopping the server in finally frees the port even when an assertion fails.
                server.Stop();
            }
        }

        [Fact]
        public void UsageAnalyticsEvents_InARow_AreAllPosted()
        {
            StartHost(true);
            // The free port comes from the helper of the proxy handler tests.
            var server = new Server("127.0.0.1", Rest.ProxyHttpHandlerTests.FreePort());
            server.Start();
            try
            {
                var platform = new CloudPlatformConfiguration { OrganizationId = "org" };
                platform.SetUnencryptedApiKey("key");
                var logger = new UsageAnalyticsLoggerFactory().Create(platform, new RestEndpointConfiguration { AnalyticsUri = server.BaseUri });

                // More events than the connections one host may hold open at once.
                for (int index = 0; index < 4; index++)
                {
                    // A fresh wait handle for each event keeps the four posts one after another.
                    // The final count then shows that none of them was lost.
                    var done = new ManualResetEventSlim();
                    logger.LogCustomEvent(new Aldevel.UsageAnalyticsClient.AnalyticsEvent { Language = "en", EventValue = "Query Count" }, p_Args => done.Set());
                    Assert.True(done.Wait(10000));
                }

                Assert.Equal(4, server.Store.AnalyticsEvents.Count);
            }
            finally
            {
                server.Stop();
            }
        }
    }
}
