using System;
using System.Linq;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Conversion;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields;
using Aldevel.Framework.SearchService;
using Aldevel.Framework.Security;
using Aldevel.Framework.Sites;
using Aldevel.Framework.Templates;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.LinqBase;
using Aldevel.SearchProvider.LinqBase.Helper;
using Sitecore.ContentSearch.Linq;
using Sitecore.ContentSearch.Linq.Common;
using Sitecore.ContentSearch.SearchTypes;
using Xunit;

namespace Aldevel.Tests.Linq
{
    public class LinqQueryTests
    {
        private static IQueryable<SearchResultItem> Items => new SearchResultItem[0].AsQueryable();

        // Parses, optimizes and maps a query as the search context does, with the parser and the
        // mapper the providers load by name from Aldevel.SearchProvider.Linq.
        private static AldevelCompositeQuery Map(IQueryable<SearchResultItem> p_Query)
        {
            var translator = new PrefixTranslator();
            var parser = ExpressionParserProvider.Current.GetExpressionParser(typeof(SearchResultItem), typeof(SearchResultItem), translator);
            var configuration = new AldevelIndexConfiguration(new AldevelReflectionFactory(), new AuthenticationManagerWrapper(), new ConfigurationValueEncrypter(),
                new SiteContextFactoryWrapper(), new AddComputedIndexFieldAccessor());
            var mapper = QueryMapperProvider.Current.GetQueryMapper(translator, null, new AldevelIndexFieldStorageValueFormatter(), new QueryHelperWrapper(),
                new AldevelQueryMapperOptions(), new FieldTypeResolver(configuration), new DatabaseWrapper((Sitecore.Data.Database)null), new TemplateManagerWrapper());
            Assert.Equal("Aldevel.SearchProvider.Linq", mapper.GetType().Assembly.GetName().Name);
            return mapper.MapQuery(new AldevelQueryOptimizer().Optimize(parser.Parse(p_Query.Expression)));
        }

        [Fact]
        public void LinqQuery_IsMappedToTheSearchQuery()
        {
            var query = Map(Items.Where(item => item["title"] == "Home" && item.SysRowId > 3)
                .OrderByDescending(item => item["size"]).Take(5).FacetOn(item => item["category"], 2));

            Assert.Equal("(ftitle==\"Home\") (fsysrowid>3)", query.Params.Expression);
            Assert.Equal(5u, query.Params.NumberOfResults);
            var sort = (FieldSortBy)Assert.Single(query.Params.SortByCriteria);
            Assert.Equal("fsize", sort.FieldName);
            Assert.Equal(SortByTypes.FieldDescending, sort.SortType);
            Assert.Equal("fcategory", Assert.Single(query.Params.GroupByFields).FieldName);
            Assert.Equal(2, query.Params.MinimumNumberOfFacetValueOccurrences);
        }

        [Fact]
        public void KnownPredicates_AreFoldedBeforeMapping()
        {
            Assert.Equal("NOT @sysuri", Map(Items.Where(item => false)).Params.Expression);
            Assert.Equal("@sysuri", Map(Items.Where(item => true || item["title"] == "Home")).Params.Expression);
        }

        [Fact]
        public void UnsupportedExpression_IsRefused()
        {
            Assert.Throws<NotSupportedException>(() => Map(Items.Where(item => item["title"].Trim() == "Home")));
        }

        // Stands in for the index's field name translator (AldevelFieldNameTranslator, not in the build yet):
        // index field names are the host's names prefixed by "f".
        private class PrefixTranslator : FieldNameTranslator, IFieldNameTranslator
        {
            public IIndexNamesBuilder IndexNamesBuilder { get; set; }

            public IAldevelFieldMap FieldMap { get; set; }

            public override string GetIndexFieldName(string p_FieldName) => TranslateToAldevelFormat(p_FieldName);

            public string TranslateToAldevelFormat(string p_SitecoreFieldName) => TranslateToAldevelFormat(p_SitecoreFieldName, true);

            public string TranslateToAldevelFormat(string p_SitecoreFieldName, bool p_UsePrefix) => (p_UsePrefix ? "f" : "") + p_SitecoreFieldName.ToLowerInvariant();

            public string TranslateToSitecoreFormat(string p_AldevelFieldName) => p_AldevelFieldName.Substring(1);
        }
    }
}
