/*
 * Runs search events through the aldevelAnalyticsPipeline with the xDB tracker wrapper, and checks
 * on which page the page event lands. It also checks how the wrapper reacts to an unknown event
 * and to analytics being off, and how the contact report shows facet events. The tracker tests
 * reuse AnalyticsTests.StartHost to get a fresh host with the page-event definitions. The report
 * test needs no host: it feeds a hand-built DataTable to the report processor.
 */
using System;
using System.Data;
using System.Linq;
using Aldevel.Analytics.Events;
using Aldevel.Analytics.xDB;
using Aldevel.Analytics.xDB.Reporting;
using Aldevel.SearchProvider.Pipelines;
using Sitecore.Cintel.Reporting;
using Sitecore.Cintel.Reporting.Contact.Event;
using Sitecore.Pipelines;
using Xunit;
using PageEventData = Sitecore.Analytics.Data.PageEventData;
using Tracker = Sitecore.Analytics.Tracker;

namespace Aldevel.Tests.Analytics
{
    /// <summary>
    /// Search events of the analytics endpoint as page events of the host's xDB tracker.
    /// </summary>
    public class XdbTrackerTests
    {
        private static readonly Guid s_HomeId = Guid.NewGuid();

        [Fact]
        public void SearchOfTheAnalyticsEndpoint_IsRegisteredAsSearchOnTheLastViewOfItsItem()
        {
            AnalyticsTests.StartHost(true);
            Tracker.StartTracking("/home", s_HomeId);
            // The second StartTracking is a request to the analytics endpoint's search URL. The
            // event carries the /home item id, so the Search event must go on the earlier /home
            // page, and the endpoint request must add no page of its own.
            Tracker.StartTracking("/" + Aldevel.Framework.AldevelConstants.ANALYTICS_SITE_NAME + "/rest/v1/analytics/search", Guid.Empty);
            var args = new AldevelAnalyticsPipelineArgs(new SearchEvent { ActionCause = "searchboxSubmit", QueryText = "cats", NumberOfResults = 3, SitecoreItemId = s_HomeId },
                new SqlEventTracker(new xDBTrackerWrapper()));

            CorePipeline.Run("aldevelAnalyticsPipeline", args);

            var page = Assert.Single(Tracker.Current.Interaction.Pages);
            Assert.Equal("/home", page.Url);
            var pageEvent = Assert.Single(page.PageEvents);
            Assert.Equal("Search", pageEvent.Name);
            Assert.Equal("cats", pageEvent.Text);
        }

        [Fact]
        public void UnknownPageEvent_IsRefusedByTheXdbTracker()
        {
            AnalyticsTests.StartHost(true);
            Tracker.StartTracking("/home", s_HomeId);

            // The older tracker skips an unknown event, but the xDB wrapper throws
            // AnalyticsEventNotRegisteredException.
            Assert.Throws<AnalyticsEventNotRegisteredException>(() => new xDBTrackerWrapper().RegisterPageEvent(new PageEventData("No Such Event")));
        }

        [Fact]
        public void AnalyticsOff_TheXdbTrackerIsUnavailable()
        {
            AnalyticsTests.StartHost(false);
            Tracker.StartTracking("/home", s_HomeId);
            var tracker = new xDBTrackerWrapper();

            Assert.False(tracker.IsActive);
            // The exception type is compared by its name only.
            Assert.Equal("xDBTrackerUnavailableException", Record.Exception(() => tracker.RegisterPageEvent(new PageEventData("Search"))).GetType().Name);
        }

        [Fact]
        public void ContactReport_ShowsTheFacetEventsOnly_WithTheirFacetAndValue()
        {
            // Query rows with the three columns the processor reads: page-event definition id,
            // item id and event data.
            var rows = new DataTable();
            rows.Columns.Add(PopulateEventsWithAldevelData.PAGE_EVENT_DEFINITION_ID_COLUMN_NAME, typeof(Guid));
            rows.Columns.Add(PopulateEventsWithAldevelData.PAGE_EVENT_ITEM_ID_COLUMN_NAME, typeof(Guid));
            rows.Columns.Add(PopulateEventsWithAldevelData.PAGE_EVENT_DATA_COLUMN_NAME, typeof(string));
            // One facet selection with data color:red and one submitted search with data cats;
            // only the facet row may reach the view table.
            rows.Rows.Add(Guid.Parse(SitecorePageEvents.FacetSelection.Guid), s_HomeId, "color:red");
            rows.Rows.Add(Guid.Parse(SitecorePageEvents.SearchQuerySubmit.Guid), s_HomeId, "cats");
            var args = new ReportProcessorArgs { QueryResult = rows };

            new PopulateEventsWithFacetEventsData().Process(args);

            var row = Assert.Single(args.ResultTableForView.Rows.Cast<DataRow>());
            // The data is split at the colon into facet color and value red, which fill the
            // subject text. The item id is passed through unchanged.
            Assert.Equal("\"red\" selected from facet identified by \"color\".", row[Schema.EventSubjectText]);
            Assert.Equal(s_HomeId, row[Schema.EventSubjectItemId]);
        }
    }
}
