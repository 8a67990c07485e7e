using System;
using System.Linq.Expressions;
using System.Reflection;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Log;
using Sitecore.ContentSearch;

namespace Aldevel.UI.Helpers
{
    /// <summary>
    /// Search index validator.
    /// </summary>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class SearchIndexValidator
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly ILocalizedStringFetcher m_Labels;

        private readonly Aldevel.SearchProvider.ContentSearch.IAldevelIndexFetcher m_AldevelIndexFetcher;

        /// <summary>
        /// Builds a new instance of the <see cref="SearchIndexValidator"/> class.
        /// </summary>
        /// <param name="p_LocalizedStringFetcher">
        /// >Fetcher of localized strings.
        /// </param>
        /// <param name="p_AldevelIndexFetcher">
        /// AldevelIndexFetcher.
        /// </param>
        public SearchIndexValidator(ILocalizedStringFetcher p_LocalizedStringFetcher, Aldevel.SearchProvider.ContentSearch.IAldevelIndexFetcher p_AldevelIndexFetcher)
        {
            Aldevel.Framework.CNL.Precondition.NotNull(p_LocalizedStringFetcher, () => p_LocalizedStringFetcher);
            Aldevel.Framework.CNL.Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);

            m_Labels = p_LocalizedStringFetcher;
            m_AldevelIndexFetcher = p_AldevelIndexFetcher;
        }

        /// <summary>
        /// Validates if the search index is initialized.
        /// </summary>
        /// <param name="p_Report">
        /// A report object.
        /// </param>
        /// <param name="p_Indexable">
        /// An indexable provider.
        /// </param>
        /// <param name="p_ThrowOnError">
        /// Indicates weither throws an error if the index is unavailable.
        /// </param>
        public void ValidateSearchIndexIsInitialized(ErrorReport p_Report, IIndexable p_Indexable, bool p_ThrowOnError)
        {
            s_Logger.TraceEntering("ValidateSearchIndexIsInitialized");

            Aldevel.Framework.CNL.Precondition.NotNull(p_Report, () => p_Report);
            Aldevel.Framework.CNL.Precondition.NotNull(p_Indexable, () => p_Indexable);

            try
            {
                // Only reachability matters; the fetched index is discarded.
                m_AldevelIndexFetcher.GetAldevelSearchIndex(p_Indexable);
            }
            catch (CesUnavailableException cesEx)
            {
                HandleCesUnavailableException(cesEx, p_Report, p_ThrowOnError);
            }
            catch (Exception generalException)
            {
                // The unavailable error may arrive wrapped, so the inner exception is checked as
                // well; any other failure is rethrown.
                if (generalException.InnerException is CesUnavailableException)
                {
                    HandleCesUnavailableException(generalException, p_Report, p_ThrowOnError);
                }
                else
                {
                    throw generalException;
                }
            }

            s_Logger.TraceExiting("ValidateSearchIndexIsInitialized");
        }

        /// <summary>
        /// Always logs and adds a localized error to the report; it rethrows only when
        /// p_ThrowOnError is set, otherwise validation continues with the report holding the error.
        /// </summary>
        private void HandleCesUnavailableException(Exception p_Exception, ErrorReport p_Report, bool p_ThrowOnError)
        {
            s_Logger.Error("An error occurred while validating the search index state.", p_Exception);
            p_Report.AddError(m_Labels["The Aldevel search index is currently unavailable"]);

            if (p_ThrowOnError)
            {
                // Don't preserve the stacktrace beacause this will make ASP.Net complain if coming from an AJAX call.
                // A trace is already logged at this point.
                throw p_Exception;
            }
        }
    }
}
