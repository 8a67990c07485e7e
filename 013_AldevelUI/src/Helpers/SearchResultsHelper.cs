/*
 * Runs a content search for the item bound to the current rendering and reads field values from
 * the returned hits. GetSearchResults chooses the index from that item, opens a security-checked
 * search context and passes the model's filter, boosting and external-source settings into it.
 * CreateQueryable then adds a latest-version filter and an optional culture filter before the
 * first page of results is read. TryGetFieldValue reads one field from a hit and gives null
 * instead of throwing when the field is absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Aldevel.Framework.Log;
using Aldevel.Framework.Renderings;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider;
using Aldevel.UI.Mvc.Models;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.SearchTypes;
using Sitecore.ContentSearch.Security;

namespace Aldevel.UI.Helpers
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class SearchResultsHelper : ISearchResultsHelper
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private ISitecoreContext SitecoreContext { get; set; }

        private IFieldHelper FieldHelper { get; set; }

        private ISitecoreHelper SitecoreHelper { get; set; }

        private IRendering BoundRendering { get; set; }

        public SearchResultsHelper(IFieldHelper p_FieldHelper, ISitecoreContext p_SitecoreContext, ISitecoreHelper p_SitecoreHelper, IRendering p_BoundRendering)
        {
            Aldevel.Framework.CNL.Precondition.NotNull(p_FieldHelper, () => p_FieldHelper);
            Aldevel.Framework.CNL.Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
            Aldevel.Framework.CNL.Precondition.NotNull(p_SitecoreHelper, () => p_SitecoreHelper);
            Aldevel.Framework.CNL.Precondition.NotNull(p_BoundRendering, () => p_BoundRendering);

            FieldHelper = p_FieldHelper;
            SitecoreContext = p_SitecoreContext;
            SitecoreHelper = p_SitecoreHelper;
            BoundRendering = p_BoundRendering;
        }

        public IEnumerable<SearchResultItem> GetSearchResults(ISearchBaseModel p_SearchModel)
        {
            // The index is picked from the rendering's bound item, and EnableSecurityCheck makes
            // the search respect the current user's read access.
            using (IProviderSearchContext searchContext = SitecoreHelper.GetSearchIndex(BoundRendering.Item.ToIndexable()).CreateSearchContext(SearchSecurityOptions.EnableSecurityCheck))
            {
            // Only the Aldevel search context takes these options; the helper assumes the index
            // returns one.
            IAldevelSearchContext context = searchContext as IAldevelSearchContext;

            // The model's raw filter, boosts and external sources reach the search only through
            // these context options, not through the LINQ filters built in CreateQueryable.
            context.SearchContextOptions = new AldevelSearchContextOptions
            {
                RawQueryExpression = p_SearchModel.FilterExpression,
                AdditionalBoostingRules = p_SearchModel.BoostExpressions,
                ExternalSources = p_SearchModel.ExternalContentSources,
                ExternalCollections = p_SearchModel.ExternalContentCollections,
            };
            
            // ToList runs the query inside the using block; a lazy query returned from here would
            // run after the context is disposed. Take keeps only the first ResultsPerPage hits, so
            // a value of 10 yields at most 10 items and never a later page.
            return CreateQueryable(searchContext, p_SearchModel).Take(p_SearchModel.ResultsPerPage).ToList();
            }
        }

        public string TryGetFieldValue(SearchResultItem p_Result, string p_FieldName)
        {
            Aldevel.Framework.CNL.Precondition.NotNull(p_Result, () => p_Result);
            Aldevel.Framework.CNL.Precondition.NotEmpty(p_FieldName, () => p_FieldName);

            string value = null;
            try
            {
                // The indexer throws KeyNotFoundException for a missing field; that case is logged
                // at debug level and the method returns null.
                value = p_Result[p_FieldName];
            }
            catch (KeyNotFoundException exception)
            {
                s_Logger.Debug("Could not find field " + p_FieldName + " on item " + p_Result.Name + ". {0}", exception);
            }

            return value;
        }

        private IQueryable<SearchResultItem> CreateQueryable(IProviderSearchContext p_Context, ISearchBaseModel p_SearchModel)
        {
            IQueryable<SearchResultItem> query = p_Context.GetQueryable<SearchResultItem>();

            // Keeps only documents whose _latestversion index field is "1", so older versions of
            // an item do not show up as extra hits.
            query = query.Where(item => item["_latestversion"] == "1");

            if (p_SearchModel.FilterCulture)
            {
                // With FilterCulture true and CultureName "de-DE", only hits indexed in "de-DE"
                // remain; with it false, every language passes.
                query = query.Where(item => item.Language == p_SearchModel.CultureName);
            }

            return query;
        }
    }
}
