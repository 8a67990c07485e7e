/*
 * Deprecated check that a named search index can be fetched. Unavailability errors, whether thrown
 * directly or wrapped as an inner exception, add a localized message to the report, are logged,
 * and are then thrown again. Every other exception propagates untouched.
 */
using System;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.UI.Core.ErrorReports;
using Aldevel.UI.Core.Strings;

namespace Aldevel.UI.Core.Validators
{
    [Obsolete("This class is deprecated and will be removed in a future version.")]
    public class SearchIndexValidator : ISearchIndexValidator
    {
        private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;
        private readonly ILocalizedStringFetcher m_Labels;
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public SearchIndexValidator(ILocalizedStringFetcher p_LocalizedStringFetcher, IAldevelIndexFetcher p_AldevelIndexFetcher)
        {
            Precondition.NotNull(p_LocalizedStringFetcher, () => p_LocalizedStringFetcher);
            Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);

            m_Labels = p_LocalizedStringFetcher;
            m_AldevelIndexFetcher = p_AldevelIndexFetcher;
        }

        public void ValidateSearchIndexIsInitialized(ErrorReport p_Report, string p_IndexName)
        {
            s_Logger.TraceEntering(MethodInfo.GetCurrentMethod().Name);

            Precondition.NotNull(p_Report, () => p_Report);
            Precondition.NotEmpty(p_IndexName, () => p_IndexName);

            try
            {
                // Called only for its exceptions; the returned index is discarded.
                m_AldevelIndexFetcher.GetAldevelSearchIndex(p_IndexName);
            }
            catch (CesUnavailableException e)
            {
                // An exception thrown by the handler here is not caught by the catch (Exception)
                // clause below, because sibling catch clauses don't catch each other's exceptions.
                HandleCesUnavailableException(e, p_Report);
            }
            catch (Exception e)
            {
                if (e.InnerException is CesUnavailableException)
                {
                    HandleCesUnavailableException(e, p_Report);
                }
                else
                {
                    // A bare throw keeps the original stack trace.
                    throw;
                }
            }

            // Reached only when the fetch succeeds, because the handler always throws.
            s_Logger.TraceExiting(MethodInfo.GetCurrentMethod().Name);
        }

        private void HandleCesUnavailableException(Exception p_Exception, ErrorReport p_Report)
        {
            var message = m_Labels["The Aldevel search index is currently unavailable"];
            p_Report.AddError(message);

            s_Logger.Error("An error occurred while validating the search index state.", p_Exception);
            // The exception passed in, which may be the outer wrapper rather than the inner
            // unavailability exception, is thrown only after the report has its error.
            throw p_Exception;
        }
    }
}
