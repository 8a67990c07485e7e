/*
 * Checks two provider rules against in-memory items and parsed XML fragments, without a cloud
 * service. The first test passes items through the data-source inbound filter and reads IsExcluded
 * from each pipeline args. The other two build an AldevelFieldMapBase from fragments made by Node.
 * They query it directly or through AldevelFieldNameTranslator, which starts without a map and
 * treats a field as external only once FieldMap is set. The two private classes stand in for the
 * template filter and for an indexable field.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Items;
using Aldevel.Framework.Templates;
using Aldevel.SearchProvider;
using Aldevel.SearchProvider.InboundFilters;
using Aldevel.SearchProvider.Pipelines;
using Sitecore.Configuration;
using Sitecore.ContentSearch;
using Sitecore.Data;
using Sitecore.Data.Items;
using Xunit;

namespace Aldevel.Tests.Provider
{
    /// <summary>
    /// The rules documents rest on: which items the data-source filter leaves out, and how the field map answers.
    /// </summary>
    public class ProviderRulesTests
    {
        [Fact]
        public void DataSourceFilter_ExcludesDataSourceItems_ButNotIgnoredTemplatesNorOtherIndexes()
        {
            // A minimal configuration is written to a fresh temporary root and loaded only when
            // the current site root has none, so a configuration that another test already loaded
            // is kept.
            if (!File.Exists(Path.Combine(Factory.SiteRoot, "App_Config", "Sitecore.config")))
            {
                string root = Path.Combine(Path.GetTempPath(), "rules-" + Path.GetRandomFileName());
                Directory.CreateDirectory(Path.Combine(root, "App_Config"));
                File.WriteAllText(Path.Combine(root, "App_Config", "Sitecore.config"), "<sitecore><settings /></sitecore>");
                Factory.Load(root);
            }
            // A uniquely named database per run keeps these items apart from any other test's
            // database.
            var database = new Database("rules-" + Guid.NewGuid().ToString("N"));
            Item dataSource = database.AddItem(new Item(ID.NewID, "box", ID.NewID, ID.Null, database));
            // The test expects items of this fixed template id to pass the filter even though
            // EveryTemplateExcluded reports every template as excluded; the other item, on a
            // random template, is excluded.
            Item searchPage = database.AddItem(new Item(ID.NewID, "page", new ID("{D0B70D73-C95B-4B8F-B7A6-EBA91CBC8301}"), ID.Null, database));
            var index = new ProviderIndex("rules_index");
            var filter = new ExcludeAldevelDataSourceItemsInboundFilter(new EveryTemplateExcluded());

            var dataSourceArgs = new AldevelInboundFilterPipelineArgs(new IndexableWrapper(new SitecoreIndexableItem(dataSource)), index);
            filter.Process(dataSourceArgs);
            var searchPageArgs = new AldevelInboundFilterPipelineArgs(new IndexableWrapper(new SitecoreIndexableItem(searchPage)), index);
            filter.Process(searchPageArgs);
            // The index name is added after the first two calls and in other letter case than
            // "rules_index". The third call, on the same data-source item, then comes out not
            // excluded: listed indexes are skipped, and names match without regard to case.
            filter.ExcludedIndexNames.Add("RULES_INDEX");
            var otherIndexArgs = new AldevelInboundFilterPipelineArgs(new IndexableWrapper(new SitecoreIndexableItem(dataSource)), index);
            filter.Process(otherIndexArgs);

            Assert.True(dataSourceArgs.IsExcluded);
            Assert.False(searchPageArgs.IsExcluded);
            Assert.False(otherIndexArgs.IsExcluded);
        }

        [Fact]
        public void FieldMap_AnswersByNameThenFieldType_AndKeepsTheFirstEntryUnlessReplaced()
        {
            var map = new AldevelFieldMapBase();
            // Names are split on '|', so this one node maps both title and summary;
            // useForRanking='false' is what puts them in RankingIgnoredFields.
            map.AddFieldByFieldName(Node("<fieldType fieldName='title|summary' isFacet='true' useForRanking='false' />"));
            // A second entry for title is ignored: the assertions below still see isFacet true,
            // and RankingIgnoredFields lists title only once.
            map.AddFieldByFieldName(Node("<fieldType fieldName='title' isFacet='false' />"));
            map.AddFieldByFieldTypeName(Node("<fieldType fieldTypeName='date|datetime' returnType='System.DateTime' isSortable='true' />"));
            map.AddExternalField(Node("<externalField fieldName='author' fieldTypeName='string' shouldEscape='true' />"));

            // Lookup by name ignores case, so "Title" finds the entry added as title.
            Assert.True(map.GetAldevelFieldConfiguration("Title").IsFacet);
            Assert.Equal(new[] { "title", "summary" }, map.RankingIgnoredFields);
            // No entry is named created, so the field's type key datetime selects the type entry
            // and its returnType.
            Assert.Equal(typeof(DateTime), map.GetAldevelFieldConfiguration(new Field("created", "datetime")).ReturnType);
            // A name entry wins over a type entry: summary with type datetime still answers with
            // the name entry's isFacet.
            Assert.True(map.GetAldevelFieldConfiguration(new Field("summary", "datetime")).IsFacet);
            // When neither name nor type matches, the map answers null rather than a default
            // configuration.
            Assert.Null(map.GetAldevelFieldConfiguration(new Field("body", "rich text")));
            Assert.True(map.IsExternalAldevelSpecificField("AUTHOR"));
            Assert.Equal("string", map.GetExternalFieldTypeName("author"));

            // Unlike AddFieldByFieldName, Replace overwrites the existing title entry.
            map.ReplaceFieldByFieldName(Node("<fieldType fieldName='title' isFacet='false' />"));
            map.RemoveFieldByFieldName(Node("<fieldType fieldName='summary' />"));
            Assert.False(map.GetAldevelFieldConfiguration("title").IsFacet);
            Assert.Null(map.GetAldevelFieldConfiguration("summary"));
        }

        [Fact]
        public void FieldNameTranslator_EscapesAndSuffixesSourceFields_KeepsPlatformAndExternalNames_AndTranslatesBack()
        {
            var names = new AldevelIndexNamesBuilder("web_index");
            // The source name feeds BuildHashedSourceName, whose result ends every translated
            // source field below.
            names.SetSourceName("web source");
            string hash = names.BuildHashedSourceName();
            var map = new AldevelFieldMapBase();
            map.AddExternalField(Node("<externalField fieldName='summary' fieldTypeName='string' />"));
            var translator = new AldevelFieldNameTranslator(names);

            // Traced from the expected value, the name is lower-cased and prefixed with f. Space,
            // the letter x, the dot and non-ASCII letters are written as x plus their hex code
            // (x20, x78, x2e, xe9, xu0142), and the hash follows.
            Assert.Equal("fmyx20box78x2exe9xu0142" + hash, translator.TranslateToAldevelFormat("My Box.\u00e9\u0142"));
            Assert.Equal("@fmyx20box78x2exe9xu0142" + hash, translator.TranslateToAldevelFormat("@My Box.\u00e9\u0142", true));
            // Back-translation drops the @, the f and the hash and undoes the escapes, but the
            // lower case stays.
            Assert.Equal("my box.\u00e9\u0142", translator.TranslateToSitecoreFormat("@fmyx20box78x2exe9xu0142" + hash));
            // clickableuri passes through unchanged as a platform field.
            Assert.Equal("clickableuri", translator.TranslateToAldevelFormat("clickableuri"));
            Assert.Equal("fsummary" + hash, translator.TranslateToAldevelFormat("summary"));
            // Only once the map is set is summary known as an external field, so from then on it
            // keeps its plain name in both directions.
            translator.FieldMap = map;
            Assert.Equal("summary", translator.TranslateToAldevelFormat("summary"));
            Assert.Equal("summary", translator.TranslateToSitecoreFormat("summary"));
        }

        /// <summary>
        /// Parses a fragment and returns its root element, the node the map's Add, Replace and
        /// Remove methods take here.
        /// </summary>
        private static XmlNode Node(string p_Xml)
        {
            var document = new XmlDocument();
            document.LoadXml(p_Xml);
            return document.DocumentElement;
        }

        /// <summary>
        /// Answers true for every template, so in the filter test only the fixed-template item
        /// escapes exclusion.
        /// </summary>
        private class EveryTemplateExcluded : IAldevelExcludedTemplateFilter
        {
            public bool IsTemplateExcluded(IDatabaseWrapper p_DatabaseWrapper, string p_TemplateId) => true;
        }

        /// <summary>
        /// Only Name and TypeKey come from the constructor; the other members return fixed values.
        /// </summary>
        private class Field : IIndexableDataField
        {
            public Field(string p_Name, string p_TypeKey)
            {
                Name = p_Name;
                TypeKey = p_TypeKey;
            }

            public object Id => Name;
            public string Name { get; }
            public string TypeKey { get; }
            public object Value => "";
            public Type FieldType => typeof(string);
        }
    }
}
