using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.TopResults;

using Sitecore.Data;
using Sitecore.Globalization;
using Sitecore.SecurityModel;

namespace Aldevel.SearchProviderBase.TopResults
{
	internal class TopResultsManagerUtilities : ITopResultsManagerUtilities
	{
		#region ITopResultsManagerUtilities Members

		/// <summary>
		///   Expands the specified top result configuration items into a new list containing more items for languages not set on individual items.
		/// </summary>
		/// <param name="p_Database"> The database. </param>
		/// <param name="p_TopResultItems"> The top result items to extend. </param>
		/// <returns> New list containing expanded top result configuration items. </returns>
		public IEnumerable<IItem> ExpandTopResultConfigurationLanguages(IDatabaseWrapper p_Database, IEnumerable<IItem> p_TopResultItems)
		{
			// Each configuration item is reloaded by ID from the given database once for each
			// language it has. An item with the same default URI is added only once, so repeated
			// input items do not multiply. A language version that cannot be loaded is logged and
			// skipped. The result is a fully built list.
			s_Logger.TraceEntering("ExpandTopResultConfigurationLanguages");
			Precondition.NotNull(p_Database, () => p_Database);
			Precondition.NotNull(p_TopResultItems, () => p_TopResultItems);

			var expandedTopResultList = new List<IItem>();

			foreach (IItem topResultConfigurationItem in p_TopResultItems)
			{
				if (topResultConfigurationItem != null)
				{
					foreach (Language language in topResultConfigurationItem.Languages)
					{
						if (language != null)
						{
							IItem localizedItem = p_Database.GetItem(topResultConfigurationItem.ID.ToString(), language);

							if ((localizedItem != null) && (localizedItem.Uri != null))
							{
								if (!expandedTopResultList.Any(item => item.Uri.DefaultUri == localizedItem.Uri.DefaultUri))
								{
									s_Logger.Trace("Adding item to expanded list \"{0}\".", localizedItem.Uri.DefaultUri);
									expandedTopResultList.Add(localizedItem);
								}
								else
								{
									s_Logger.Trace("Item is already in expanded list \"{0}\".", localizedItem.Uri.DefaultUri);
								}
							}
							else
							{
								s_Logger.Warn("Unable to expand top result item. Could not find item with ID \"{0}\" and language \"{1}\" in database \"{2}\".", topResultConfigurationItem.ID, language, p_Database.Name);
							}
						}
					}
				}
			}

			s_Logger.TraceExiting("ExpandTopResultConfigurationLanguages");

			return expandedTopResultList;
		}

		/// <summary>
		///   Gets the top result configuration items.
		/// </summary>
		/// <param name="p_Database"> The database wrapper. </param>
		/// <param name="p_TopResultConfigurationRepositoryItemPath"> The query configuration item path. </param>
		/// <returns> The collection of top result configuration items. </returns>
		public IEnumerable<IItem> GetTopResultConfigurationItems(IDatabaseWrapper p_Database, string p_TopResultConfigurationRepositoryItemPath)
		{
			s_Logger.TraceEntering("GetTopResultConfigurationItems");
			Precondition.NotNull(p_Database, () => p_Database);
			Precondition.NotEmpty(p_TopResultConfigurationRepositoryItemPath, () => p_TopResultConfigurationRepositoryItemPath);

			// Empty, not null, when the repository item is missing.
			IEnumerable<IItem> newItems = Enumerable.Empty<IItem>();

			IItem repositoryItem = p_Database.GetItem(p_TopResultConfigurationRepositoryItemPath);

			if (repositoryItem != null)
			{
				var topResultTemplateId = new ID("{CEAE335B-2DE6-4FD4-9532-901981C81FF3}");

				// Only direct children with the configuration template are returned. The query is
				// lazy, so each time the caller enumerates it the children are read again.
				newItems = repositoryItem
					.GetChildren(Sitecore.Collections.ChildListOptions.None)
					.Where(child => new ID(child.TemplateID) == topResultTemplateId);
			}

			s_Logger.TraceExiting("GetTopResultConfigurationItems");

			return newItems;
		}

		/// <summary>
		///   Parses the top result document items.
		/// </summary>
		/// <param name="p_DocumentsFieldValue"> The documents field value. </param>
		/// <returns> Collection of parsed query top result items. </returns>
		public IEnumerable<ID> ParseTopResultDocumentItemIds(string p_DocumentsFieldValue)
		{
			s_Logger.TraceEntering("ParseTopResultDocumentItemIds");
			Precondition.NotNull(p_DocumentsFieldValue, () => p_DocumentsFieldValue);

			// Entries that are not valid IDs are dropped without notice. Parsing is lazy and runs
			// when the caller enumerates.
			IEnumerable<ID> documentItemIds = p_DocumentsFieldValue
				.SplitPipeSeparatedString()
				.Where(ID.IsID)
				.Select(id => new ID(id));

			s_Logger.TraceExiting("ParseTopResultDocumentItemIds");

			return documentItemIds;
		}

		/// <summary>
		///   Parses the top result queries.
		/// </summary>
		/// <param name="p_QueriesFieldValue"> The queries field value. </param>
		/// <returns> Collection of parsed top result queries. </returns>
		public IEnumerable<string> ParseTopResultQueries(string p_QueriesFieldValue)
		{
			s_Logger.TraceEntering("ParseTopResultQueries");
			Precondition.NotNull(p_QueriesFieldValue, () => p_QueriesFieldValue);

			// One query per line. CR and LF both split, and blank lines are removed, so
			// "a\r\n\r\nb" gives "a" and "b". Spaces within a line are kept as typed.
			string[] queries = p_QueriesFieldValue.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);

			s_Logger.TraceExiting("ParseTopResultQueries");

			return queries;
		}

		#endregion

		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
	}
}
