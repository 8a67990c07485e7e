using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Encodings;
using Aldevel.Framework.Http;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.SearchProvider.Pipelines;
using Aldevel.SearchProvider.Utils;

namespace Aldevel.SearchProvider.Processors
{
    /// <summary>
    /// <b>This class is now obsolete. Please use the <c>GetBinaryDataProcessor</c> pipeline configured with pre-authentication.</b>
    /// <para>Get the HTML content for Aldevel items.</para>
    /// </summary>
    [Obsolete("This class is now obsolete. Please use the \"GetBinaryDataProcessor\" pipeline configured with pre-authentication.")]
    public class HtmlContentInBodyWithRequestsProcessor : IProcessor<AldevelPostItemProcessingPipelineArgs>
    {
        #region PRIVATE VARIABLES

        /// <summary>
        /// Logger instance for this class
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// If the configuration is wrong from the start, we send only one error log; subsequent occurrences are logged in debug level.
        /// </summary>
        private static bool s_ConfigurationErrorLogged;

        /// <summary>
        /// The HTML cleaner
        /// </summary>
        private readonly IHtmlCleaner m_HtmlCleaner;

        /// <summary>
        /// The fetcher used to get the content of the items.
        /// </summary>
        private IItemContentFetcher m_ItemContentFetcher;

        #endregion

        #region PUBLIC PROPERTIES

        /// <summary>
        /// Start comment text to search in the Html, null to not do a cleaning
        /// </summary>
        public string StartCommentText
        {
            get;
            set;
        }

        /// <summary>
        /// End comment text to search in the Html, null to not do a cleaning
        /// </summary>
        public string EndCommentText
        {
            get;
            set;
        }

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Constructor
        /// </summary>
        public HtmlContentInBodyWithRequestsProcessor() : this(new HtmlCleaner())
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        internal HtmlContentInBodyWithRequestsProcessor(IHtmlCleaner p_HtmlCleaner)
        {
            Precondition.NotNull(p_HtmlCleaner, () => p_HtmlCleaner);
            m_HtmlCleaner = p_HtmlCleaner;
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        public HtmlContentInBodyWithRequestsProcessor(IItemContentFetcher p_ItemContentFetcher) : this(new HtmlCleaner())
        {
            Precondition.NotNull(p_ItemContentFetcher, () => p_ItemContentFetcher);
            m_ItemContentFetcher = p_ItemContentFetcher;
        }

        #endregion

        #region PUBLIC METHODS

		/// <summary>
		///     Process the call to this processor
		/// </summary>
		/// <param name="p_Args"></param>
		public void Process(AldevelPostItemProcessingPipelineArgs p_Args)
		{
			s_Logger.TraceEntering("Process");

			// The parameterless and cleaner-only constructors leave the fetcher unset. It is built
			// here on the first call from that call's index configuration, then kept for every
			// later call on this instance.
			if (m_ItemContentFetcher == null)
			{
				m_ItemContentFetcher = new HtmlItemContentFetcher(new HttpRequestBuilder(), p_Args.IndexConfiguration);
			}

            // Only items whose HasLayout metadata matches are fetched. Other items keep whatever
            // BinaryData they already have.
            var items = GetItemsWithLayouts(p_Args.OutputAldevelItems);

            if (items.Any())
            {
                // Keyed by clickable URI so that items sharing a URI cost one request. For
                // example, three items on two URIs make two fetches.
                var cleanedBinaryDataByUri = new Dictionary<string, byte[]>();
                CollectHttpWebResponsesForAllClickableUris(items, cleanedBinaryDataByUri);

                // Runs only after every fetch has finished, so each item reads from the completed
                // map.
                items.ForEach(item => ProcessItem(item, cleanedBinaryDataByUri));
            }

			s_Logger.TraceExiting("Process");
		}

		#endregion

		#region PRIVATE METHODS

		private void ProcessItem(AldevelIndexableItem p_Item, Dictionary<string, byte[]> p_CleanedBinaryDataByUri)
		{
			// An item that already has binary data is left untouched. Otherwise it gets the
			// fetched bytes, or an empty array if its URI has no entry.
			if (p_Item.BinaryData == null)
			{
				byte[] cleanedBinaryData;
				p_Item.BinaryData = p_CleanedBinaryDataByUri.TryGetValue(p_Item.ClickableUri, out cleanedBinaryData) ? cleanedBinaryData : new byte[0];
			}
		}

		/// <summary>
		///     Gets the aldevel items with layouts.
		/// </summary>
		/// <param name="p_AldevelIndexableItems">The aldevel indexable items.</param>
		/// <returns>List of aldevel indexable items which has layout value.</returns>
		private List<AldevelIndexableItem> GetItemsWithLayouts(List<AldevelIndexableItem> p_AldevelIndexableItems)
		{
			var aldevelIndexableItemsWithLayout = new List<AldevelIndexableItem>();
			foreach (var indexableItem in p_AldevelIndexableItems)
			{
				object hasLayoutValue;

				// Only a value equal to the string "1" counts as having a layout; a boxed integer
				// 1 or "true" does not.
				if (indexableItem.Metadata.TryGetValue(MetadataNames.s_HasLayout, out hasLayoutValue) && hasLayoutValue.Equals("1"))
				{
					aldevelIndexableItemsWithLayout.Add(indexableItem);
				}
				else
				{
					s_Logger.Debug(string.Format("The item {0} doesn't have a layout, hence its html content will not be retrieved.", indexableItem.Id));
				}
			}

			return aldevelIndexableItemsWithLayout;
		}

		/// <summary>
		/// Collects the HTTP web responses for all clickable uris.
		/// </summary>
		/// <param name="p_AldevelIndexableItems">The aldevel indexable items.</param>
		/// <param name="p_CleanedBinaryDataByUri">A dictionary to store the result.</param>
		private void CollectHttpWebResponsesForAllClickableUris(List<AldevelIndexableItem> p_AldevelIndexableItems, Dictionary<string, byte[]> p_CleanedBinaryDataByUri)
        {
            foreach (var aldevelIndexableItem in p_AldevelIndexableItems)
            {
                var clickableUri = aldevelIndexableItem.ClickableUri;

                // A repeated URI is not fetched again; the first result is reused, even an empty
                // array from a failure.
                if (!p_CleanedBinaryDataByUri.ContainsKey(clickableUri))
                {
                    // Stays empty if the fetch throws, so a failed URI still gets an entry and is
                    // not retried during this call.
                    var binaryData = new byte[0];

                    try
                    {
                        var response = m_ItemContentFetcher.FetchHttpWebResponse(clickableUri);
                        using (var responseStream = response.GetResponseStream())
                        using (var memoryStream = new MemoryStream())
                        {
                            responseStream.CopyTo(memoryStream);
                            // The raw bytes are kept first, so if cleaning throws, the unmodified
                            // page is what gets stored.
                            binaryData = memoryStream.ToArray();

                            // If the processor is not set correctly, just consider the html from the response fine.
                            if (HasCommentTextsSet() && ValidateContentForCleaning(binaryData))
                            {
                                try
                                {
                                    var helper = new HtmlEncodingHelper();
                                    // The encoding comes from the server response and then the
                                    // HTML itself. The same encoding decodes and re-encodes, so
                                    // the cleaned bytes keep the page's encoding.
                                    var serverEncoding = helper.GetServerEncoding(response);
                                    var htmlEncoding = helper.GetHtmlEncoding(memoryStream, serverEncoding);

                                    var htmlContent = htmlEncoding.GetString(memoryStream.ToArray());

                                    var cleanedHtmlContent = m_HtmlCleaner.CleanHtmlContent(htmlContent, StartCommentText, EndCommentText);

                                    binaryData = htmlEncoding.GetBytes(cleanedHtmlContent);
                                }
                                catch (Exception exception)
                                {
                                    s_Logger.Error("An error occurred while trying to clean the HTML, no cleaning will be done.", exception);
                                }
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        s_Logger.Error(string.Format("An exception occurred while trying to fetch the HTML content of the document {0}.", aldevelIndexableItem.ClickableUri), exception);
                    }

                    // Stored after both try blocks so that every URI reaches the map, whether it
                    // was fetched, cleaned or failed.
                    p_CleanedBinaryDataByUri[clickableUri] = binaryData;
                }
            }
        }

        #endregion

        #region HTML Cleaning Validation

        /// <summary>
        /// Validates the content for cleaning.  To avoid the call to expensive methods.
        /// </summary>
        /// <param name="p_BinaryData">The binary data.</param>
        /// <returns>False if the content should not be cleaned</returns>
        private bool ValidateContentForCleaning(Byte[] p_BinaryData)
        {
            // The delimiter check only runs for non-empty content. Empty content also leads to the
            // configuration-error log below.
            if (p_BinaryData != null && p_BinaryData.Length > 0 && m_HtmlCleaner.ValidateHtmlCleaningDelimiters(StartCommentText, EndCommentText))
            {
                return true;
            }

            LogConfigurationErrorOnFirstOccurrence();

            return false;
        }

        /// <summary>
        /// Validates if the start and end comment are present in the page.
        /// </summary>
        /// <returns>
        /// False if the comment texts are null or whitespace.
        /// </returns>
        private bool HasCommentTextsSet()
        {
            // Both markers must be non-blank. If either is blank, cleaning is skipped with no
            // configuration error logged.
            return !string.IsNullOrWhiteSpace(StartCommentText) && !string.IsNullOrWhiteSpace(EndCommentText);
        }

        /// <summary>
        /// Logs a configuration error if its the 1st occurence of the checked error. 
        /// If it's the second occurence, just log it in debug.
        /// </summary>
        private static void LogConfigurationErrorOnFirstOccurrence()
        {
            // The flag is static, so the error-level message appears once per application domain
            // across all instances. Later occurrences go to debug.
            if (!s_ConfigurationErrorLogged)
            {
                s_ConfigurationErrorLogged = true;
                s_Logger.Error("HtmlContentInBodyWithRequestsProcessor not correctly configured, start and end comments are either invalid or the same. Nothing will be cleaned. This message will only be logged once, but the error is on every item.");
            }
            else
            {
                s_Logger.Debug("HtmlContentInBodyWithRequestsProcessor not correctly configured, start and end comments are either invalid or the same. Nothing will be cleaned.");
            }
        }

        #endregion
    }
}
