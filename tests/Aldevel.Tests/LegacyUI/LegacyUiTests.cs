/*
 * Tests the legacy UI layer against in-memory hosts: a field-list controller filtering cached
 * field configs, an analytics controller turning a JSON array of document views into pipeline
 * runs, error report grouping, facet models writing JavaScript option strings from rendering
 * parameters, an editor command saving field editor values, and the preprocessRequest pipeline's
 * URL rewrite. The facet tests share one order of steps. Each builds a uniquely named database
 * with a context item and a rendering item, and sets the rendering's Parameters as a query string.
 * It then initializes the model inside InRequest and reads the options after the request is torn
 * down. It clears the context item before asserting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Analytics;
using Aldevel.Analytics.Events;
using Aldevel.Framework.Caching;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Fields.Config;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Processor;
using Aldevel.SearchProvider.Pipelines;
using Aldevel.UI;
using Aldevel.UI.Caches;
using Aldevel.UI.Controllers;
using Aldevel.UI.Mvc.Models;
using Aldevel.Tests.UI;
using Sitecore;
using Sitecore.Analytics.Data;
using Sitecore.Configuration;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Mvc.Presentation;
using Sitecore.Pipelines;
using Sitecore.Pipelines.PreprocessRequest;
using Sitecore.Shell.Applications.ContentManager;
using Sitecore.Web.UI.Sheer;
using Xunit;

namespace Aldevel.Tests.LegacyUI
{
    public class LegacyUiTests
    {
        /// <summary>
        /// One object acts as both the field cache and its initializer. Initialize feeds the cache
        /// three configs: a Double, a Date and a Title left at the default type. Entries are keyed
        /// by SitecoreFieldName and the data source name is ignored.
        /// </summary>
        private class Fields : ICacheHandler<FieldConfig>, IFieldsCacheInitializer
        {
            private readonly Dictionary<string, FieldConfig> m_Fields = new Dictionary<string, FieldConfig>();

            public void Initialize(ICacheHandler<FieldConfig> p_CacheHandler) => p_CacheHandler.Add(new[] {
                new FieldConfig { SitecoreFieldName = "Price", FieldType = FieldType.Double },
                new FieldConfig { SitecoreFieldName = "Published", FieldType = FieldType.Date },
                new FieldConfig { SitecoreFieldName = "Title" } }, "index");

            public void Add(IEnumerable<FieldConfig> p_Entries, string p_DataSourceName)
            {
                // A later entry with the same field name replaces the earlier one.
                foreach (var entry in p_Entries) m_Fields[entry.SitecoreFieldName] = entry;
            }

            /// <summary>
            /// The filter receives both the field name and its config, and only the configs are
            /// returned.
            /// </summary>
            public IEnumerable<FieldConfig> Get(Func<string, FieldConfig, bool> p_Filter) => m_Fields.Where(pair => p_Filter(pair.Key, pair.Value)).Select(pair => pair.Value);

            /// <summary>
            /// Reports any data source as set once a single entry is stored, whatever name is
            /// asked.
            /// </summary>
            public bool IsDataSourceSet(string p_DataSourceName) => m_Fields.Count > 0;
        }


        [Fact]
        public void FieldsController_AnswersTheNumericOrDateFieldsMatchingTheFilter()
        {
            var fields = new Fields();
            // The same instance is passed in both roles. With prefix "P" and the number-or-date
            // flag, Price (Double) and Published (Date) are expected. Title fails on its name.
            var result = (JsonResult) new FieldsController(fields, fields).Default("P", p_IsNumberOrDate: true);

            Assert.Equal(new[] { "Price", "Published" }, ((IEnumerable<FieldConfig>) result.Data).Select(field => field.SitecoreFieldName));
        }

        [Fact]
        public void AnalyticsController_RunsTheAnalyticsPipelineForEachDocumentView()
        {
            var recorder = new PipelineRecorder();
            // The body holds two document views. Each should yield one recorded run whose
            // analytics data is a DocumentViewEvent carrying that view's documentUri, in body
            // order.
            new AnalyticsController(recorder, recorder, new AldevelFieldNameTranslator()).DocumentViews("v15", "[{\"documentUri\":\"a\"},{\"documentUri\":\"b\"}]");

            Assert.Equal(new[] { "a", "b" }, recorder.Runs.Cast<AldevelAnalyticsPipelineArgs>().Select(args => ((DocumentViewEvent) args.AnalyticsData).DocumentUri));
        }

        [Fact]
        public void ErrorReport_GroupsASubReportUnderItsTitleAndStaysValidWithWarningsOnly()
        {
            // A sub-report holding only a warning, to be filed under a group title.
            var rule = new ErrorReport();
            rule.AddWarning("Unsupported condition");
            var report = new ErrorReport();
            report.AppendAsGroup("Rule 1", rule);
            // An empty sub-report is expected to add no group, which is why exactly one warning is
            // asserted below.
            report.AppendAsGroup("Rule 2", new ErrorReport());

            var group = Assert.IsType<ErrorReport.MessageGroup>(Assert.Single(report.Warnings));
            Assert.Equal("Rule 1", group.Text);
            Assert.Equal("Unsupported condition", Assert.Single(group.GroupMessages).Text);
            // Warnings alone leave the report valid and without errors.
            Assert.True(report.IsValid);
            Assert.False(report.HasErrors);
        }

        /// <summary>
        /// Runs p_Action in a request to the page, as the web server starts it (with the application's virtual path, which Mono's
        /// runtime reads from the domain's data), and restores both after.
        /// </summary>
        private static T InRequest<T>(string p_Page, string p_Query, Func<HttpContext, T> p_Action)
        {
            // Kept so the domain's previous value is restored in the finally block.
            object virtualPath = AppDomain.CurrentDomain.GetData(".appVPath");
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            // The application is rooted at "/" with the temp folder as its physical path, and any
            // response output is discarded.
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest("/", Path.GetTempPath(), p_Page, p_Query, TextWriter.Null));
            try
            {
                return p_Action(HttpContext.Current);
            }
            finally
            {
                // Clearing the context keeps this request from leaking into later tests on the
                // same thread.
                HttpContext.Current = null;
                AppDomain.CurrentDomain.SetData(".appVPath", virtualPath);
            }
        }

        [Fact]
        public void FacetModel_InitializedFromARendering_WritesItsJavaScriptOptions()
        {
            LegacyRulesTests.EnsureHostConfig();
            // A GUID-suffixed name gives each run its own database, so items from other tests
            // cannot collide.
            var database = new Database("legacy-facet-" + Guid.NewGuid().ToString("N"));
            Sitecore.Context.Item = database.AddItem(new Item(ID.NewID, "page", ID.NewID, ID.Null, database));
            var rendering = new Rendering { Item = database.AddItem(new Item(ID.NewID, "facet", ID.NewID, ID.Null, database)) };
            // ItemId names the facet key. The comma-separated allowed values become a JSON array,
            // and the delay of 300 is written as a number.
            rendering.Properties["Parameters"] = "ItemId=color&FacetAllowedValues=red,blue&FacetSearchDelay=300";
            var model = new FacetModel();

            InRequest("page", "", p_Context => { model.Initialize(rendering); return model; });
            // Read after the request ends, so the options come only from what Initialize captured.
            string options = model.GetJavaScriptInitializationOptions();
            Sitecore.Context.Item = null;

            // The options not given in the parameters appear with false values.
            Assert.Equal("{\"color\" : {\"allowedValues\" : [\"red\" , \"blue\"],\"enableSettingsFacetState\" : false,\"preservePosition\" : false,"
                + "\"facetSearchDelay\" : 300,\"facetSearchIgnoreAccents\" : false}}", options);
        }

        [Fact]
        public void FacetSliderModel_WithQuotesInItsValueCaption_WritesAValidCaptionFunction()
        {
            LegacyRulesTests.EnsureHostConfig();
            var database = new Database("legacy-slider-" + Guid.NewGuid().ToString("N"));
            Sitecore.Context.Item = database.AddItem(new Item(ID.NewID, "page", ID.NewID, ID.Null, database));
            var rendering = new Rendering { Item = database.AddItem(new Item(ID.NewID, "slider", ID.NewID, ID.Null, database)) };
            // The caption is URL-encoded so its double quotes survive the parameter string.
            rendering.Properties["Parameters"] = "ItemId=size&FacetSliderValueCaption=" + HttpUtility.UrlEncode("{0}\" to {1}\"");
            var model = new FacetSliderModel();

            InRequest("page", "", p_Context => { model.Initialize(rendering); return model; });
            string options = model.GetJavaScriptInitializationOptions();
            Sitecore.Context.Item = null;

            // Traced: {0}" to {1}" becomes "" + values[0] + "\" to " + values[1] + "\"", with {n}
            // replaced by values[n] and each quote escaped inside the JavaScript string.
            Assert.Contains("this[\"size\"].valueCaption =function(values){return[\"\" + values[0] + \"\\\" to \" + values[1] + \"\\\"\"]}", options);
        }

        [Fact]
        public void FacetRangeModel_WhoseCustomRangesItemIsMissing_WritesItsOptionsWithoutTheRanges()
        {
            LegacyRulesTests.EnsureHostConfig();
            var database = new Database("legacy-facet-range-" + Guid.NewGuid().ToString("N"));
            Sitecore.Context.Item = database.AddItem(new Item(ID.NewID, "page", ID.NewID, ID.Null, database));
            var rendering = new Rendering { Item = database.AddItem(new Item(ID.NewID, "facet", ID.NewID, ID.Null, database)) };
            // A fresh ID with no item behind it in the test database.
            rendering.Properties["Parameters"] = "ItemId=price&FacetCustomRanges=" + ID.NewID;
            var model = new FacetRangeModel();
            // The context content database is the test database, in which that ID is absent.
            Sitecore.Context.ContentDatabase = database;

            InRequest("page", "", p_Context => { model.Initialize(rendering); return model; });
            string options = model.GetJavaScriptInitializationOptions();
            Sitecore.Context.Item = null;
            Sitecore.Context.ContentDatabase = null;

            // Only preservePosition remains; no ranges entry is written.
            Assert.Equal("{\"price\" : {\"preservePosition\" : false}}", options);
        }

        [Fact]
        public void EditCurrentRenderingMessage_ShowsTheContextItemsFieldsInTheFieldEditor_AndSavesTheValuesItReturns()
        {
            var page = new ClientPage();
            // The client page must be the context one for the dispatched command to run and queue
            // its response commands on it.
            Sitecore.Context.ClientPage = page;
            // The example's items in a database of their own (master's index, if a test left one, would update on their save).
            LegacyRulesTests.WithLegacyUiConfig("<database id=\"master\" /><database id=\"legacy-ui\" dataFile=\"/App_Data/items.xml\" />", () =>
            {
                Database master = Factory.GetDatabase("master");
                // The host's standard template (in master), whose fields the field editor shows only when asked.
                master.AddItem(new Item(new ID("{8CA06D6A-B353-44E8-BC31-B528C7306971}"), "Standard template", TemplateIDs.Template, ID.Null, master));
                Database content = Factory.GetDatabase("legacy-ui");
                // The example's page template inherits a component's parameters template, as a component's data source does.
                content.AddItem(new Item(new ID(SitecoreIDs.Templates.ALDEVEL_SEARCH_PARAMETERS), "Search parameters", TemplateIDs.Template, ID.Null, content));
                Item search = content.GetItem("/sitecore/content/home/search");
                // The page's template now has the parameters template as its base.
                search.Template.InnerItem[FieldIDs.BaseTemplate] = SitecoreIDs.Templates.ALDEVEL_SEARCH_PARAMETERS;
                Sitecore.Context.ContentDatabase = content;
                Sitecore.Context.Item = search;

                page.Dispatch("aldevel:EditCurrentRendering(title=Search)");
                // The last client command opens the field editor's URL, naming the handle
                // PageDesigner.
                Assert.Contains("hdl=PageDesigner", page.ClientResponse.Commands.Last().Attributes["url"]);
                // Acts as the user editing in the dialog: it sets Title to Hello in the options
                // stored under that handle.
                FieldEditorOptions.Parse("PageDesigner").Fields.Single(field => field.FieldID == search.Fields["Title"].ID).Value = "Hello";
                // The dialog closes: the command's flow runs again as the page's post back, with the dialog's handle.
                page.Resume("PageDesigner");
                Sitecore.Context.ContentDatabase = null;
                Sitecore.Context.Item = null;

                // Read back from the database to check that the value was saved, not just held in
                // the options.
                Assert.Equal("Hello", content.GetItem(search.ID)["Title"]);
            });
        }

        [Fact]
        public void PreprocessRequest_RewritesParenthesesOfTheUrlOnly()
        {
            // Runs the preprocessRequest pipeline for the "search" page with the given query under
            // the legacy UI config, and returns the request's path and query afterwards.
            string Rewrite(string p_Query) => InRequest("search", p_Query, p_Context =>
            {
                LegacyRulesTests.WithLegacyUiConfig("", () => CorePipeline.Run("preprocessRequest", new PreprocessRequestArgs(p_Context)));
                return p_Context.Request.Url.PathAndQuery;
            });

            // Parentheses are percent-encoded as %28 and %29 while the plus is kept.
            Assert.Equal("/search?q=%28a%29+b", Rewrite("q=(a)+b"));
            // A query without parentheses passes unchanged.
            Assert.Equal("/search?q=a+b", Rewrite("q=a+b"));
        }
    }
}
