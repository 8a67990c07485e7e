using System;
using System.Collections.Generic;
using System.Globalization;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Analytics.Models;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Analytics.Fields;
using Aldevel.SearchProvider.Documents;

namespace Aldevel.SearchProvider.Analytics.Documents
{
    public class AnalyticsLinkFactory : IItemLinkFactory
    {
        #region Preprocessors

        private const string URI_BASE = "sitecore://analytics/";
        /// <summary>
        /// Keyed by exact runtime type. Any other type, including subclasses of these, gets the
        /// basic URI.
        /// </summary>
        private static readonly Dictionary<Type, Func<IIndexable, string>> s_UriMappings = new Dictionary<Type, Func<IIndexable, string>>
            {
                { typeof(VisitPageIndexable), (IIndexable indexable) => GetVisitPageUri(indexable as VisitPageIndexable)},
                { typeof(VisitPageEventIndexable), (IIndexable indexable) => GetVisitPageEventUri(indexable as VisitPageEventIndexable)}
            };

        #endregion

        #region Implementation - IItemLinkFactory

        public string GetClickableUri(IIndexableWrapper p_Indexable)
        {
            Precondition.NotNull(p_Indexable, () => p_Indexable);

            IIndexable indexable = p_Indexable.Indexable;
            Func<IIndexable, string> uriGenerator;
            // TryGetValue leaves uriGenerator null when the type has no entry, which selects the
            // fallback below.
            s_UriMappings.TryGetValue(indexable.GetType(), out uriGenerator);

            if (uriGenerator == null)
            {
                return GenerateBasicUri(indexable);
            }

            return uriGenerator(indexable);
        }

        #endregion

        #region Private Methods

        private static string GenerateBasicUri(IIndexable p_Indexable)
        {
            return URI_BASE + p_Indexable.UniqueId.Value.ToString().Replace("|", "/");
        }

        private static string GetVisitPageUri(VisitPageIndexable p_VisitPageIndexable)
        {
            string uri = GenerateBasicUri(p_VisitPageIndexable);

            IIndexableDataField interactionId = p_VisitPageIndexable.GetFieldByName(AnalyticsFieldPrefixes.VISIT + ".InteractionId");
            IIndexableDataField visitPageIndex = p_VisitPageIndexable.GetFieldByName(AnalyticsFieldPrefixes.VISIT_PAGE + ".VisitPageIndex");
            // Both fields must exist; otherwise the basic URI computed above is returned.
            if (interactionId != null && visitPageIndex != null)
            {
                uri = URI_BASE.AppendString(AnalyticsFieldPrefixes.VISIT_PAGE, true).AppendString(interactionId.Value.ToString(), true).AppendString(visitPageIndex.Value.ToString(), false);
            }

            return uri;
        }

        private static string GetVisitPageEventUri(VisitPageEventIndexable p_VisitPageEventIndexable)
        {
            string uri = GenerateBasicUri(p_VisitPageEventIndexable);

            IIndexableDataField interactionId = p_VisitPageEventIndexable.GetFieldByName(AnalyticsFieldPrefixes.VISIT + ".InteractionId");
            IIndexableDataField dateTime = p_VisitPageEventIndexable.GetFieldByName(AnalyticsFieldPrefixes.VISIT_PAGE_EVENT + ".DateTime");
            IIndexableDataField name = p_VisitPageEventIndexable.GetFieldByName(AnalyticsFieldPrefixes.VISIT_PAGE_EVENT + ".Name");

            if (dateTime != null && interactionId != null && name != null)
            {
                // The cast expects a boxed DateTime value.
                DateTime date = (DateTime)dateTime.Value;
                // The event name is lower-cased and its spaces are removed, so "Page Visited"
                // becomes "pagevisited". The date is formatted as a timestamp using the invariant
                // culture, so the URI does not depend on the server's locale.
                uri = URI_BASE.AppendString(AnalyticsFieldPrefixes.VISIT_PAGE_EVENT, true).AppendString(interactionId.Value.ToString(), true).AppendString(name.Value.ToString().ToLowerInvariant().Replace(" ", ""), true).AppendString(date.ToTimestamp().ToString(CultureInfo.InvariantCulture), false);
            }

            return uri;
        }
        #endregion
    }
}
