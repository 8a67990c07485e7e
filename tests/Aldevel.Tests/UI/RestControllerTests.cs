/*
 * Tests two REST controllers against in-memory collaborators: FieldsController over a small field
 * cache, and AnalyticsController over a PipelineRecorder. Fields is passed as both the cache and
 * its initializer, and it holds three field configs keyed by Sitecore field name. The analytics
 * test checks that a JSON array of search events gives one pipeline run per element, in posted
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
using Aldevel.UI.Components.Caches;
using Aldevel.UI.Rest.Controllers;
using Sitecore.Analytics.Data;
using Sitecore.Pipelines;
using Xunit;

namespace Aldevel.Tests.UI
{
    public class RestControllerTests
    {
        private class Fields : ICacheHandler<FieldConfig>, IFieldsCacheInitializer
        {
            private readonly Dictionary<string, FieldConfig> m_Fields = new Dictionary<string, FieldConfig>();

            /// <summary>
            /// Seeds Title and Body as facets and Subtitle as a non-facet, all under the data
            /// source "index".
            /// </summary>
            public void Initialize(ICacheHandler<FieldConfig> p_CacheHandler) => p_CacheHandler.Add(new[] {
                new FieldConfig { SitecoreFieldName = "Title", IsFacet = true },
                new FieldConfig { SitecoreFieldName = "Subtitle" },
                new FieldConfig { SitecoreFieldName = "Body", IsFacet = true } }, "index");

            public void Add(IEnumerable<FieldConfig> p_Entries, string p_DataSourceName)
            {
                // Entries are keyed by SitecoreFieldName, so a later entry with the same name
                // replaces the earlier one; the data source name is not stored.
                foreach (var entry in p_Entries) m_Fields[entry.SitecoreFieldName] = entry;
            }

            public IEnumerable<FieldConfig> Get(Func<string, FieldConfig, bool> p_Filter) => m_Fields.Where(pair => p_Filter(pair.Key, pair.Value)).Select(pair => pair.Value);

            /// <summary>
            /// Ignores the name: this is true for every data source once any field has been added.
            /// </summary>
            public bool IsDataSourceSet(string p_DataSourceName) => m_Fields.Count > 0;
        }


        [Fact]
        public void FieldsController_AnswersTheMatchingFacetFieldsAsJson()
        {
            var fields = new Fields();
            // Worked case: the query "title" is lower case, and Subtitle also contains it. Since
            // only Title is expected back, the name match must ignore case, and the facet flag
            // must be what excludes Subtitle. Body fails on name alone.
            var result = (JsonResult) new FieldsController(fields, fields).Default("title", p_IsFacet: true);

            // ASP.NET MVC refuses to send a JsonResult in answer to a GET unless it is marked
            // AllowGet.
            Assert.Equal(JsonRequestBehavior.AllowGet, result.JsonRequestBehavior);
            Assert.Equal(new[] { "Title" }, ((IEnumerable<FieldConfig>) result.Data).Select(field => field.SitecoreFieldName));
        }

        [Fact]
        public void AnalyticsController_RunsTheAnalyticsPipelineForEachPostedEvent()
        {
            var recorder = new PipelineRecorder();
            // The recorder fills both the tracker and the pipeline runner parameters. Two JSON
            // objects are posted, so two runs are expected.
            new AnalyticsController(recorder, recorder, new AldevelFieldNameTranslator()).Searches("v15", "[{\"queryText\":\"shoes\"},{\"queryText\":\"hats\"}]");

            // Cast throws on any run that is not AldevelAnalyticsPipelineArgs. The assertion
            // therefore also checks the args type, and that each event is a SearchEvent kept in
            // posted order.
            Assert.Equal(new[] { "shoes", "hats" }, recorder.Runs.Cast<AldevelAnalyticsPipelineArgs>().Select(args => ((SearchEvent) args.AnalyticsData).QueryText));
        }
    }
}
