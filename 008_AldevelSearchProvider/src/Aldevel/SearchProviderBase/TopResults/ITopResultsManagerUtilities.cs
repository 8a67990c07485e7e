/*
 * Internal contract for reading top-result configuration items under a repository path in a
 * database and expanding them across languages. It also parses the queries field value into
 * strings and the documents field value into Sitecore IDs.
 */
namespace Aldevel.SearchProviderBase.TopResults
{
	using System.Collections.Generic;
	using Aldevel.Framework.Databases;
	using Aldevel.Framework.Items;
	using Aldevel.Framework.TopResults;

	internal interface ITopResultsManagerUtilities
	{
		IEnumerable<IItem> GetTopResultConfigurationItems(IDatabaseWrapper p_Database, string p_TopResultConfigurationRepositoryItemPath);

		IEnumerable<IItem> ExpandTopResultConfigurationLanguages(IDatabaseWrapper p_Database, IEnumerable<IItem> p_TopResultItems);

		IEnumerable<string> ParseTopResultQueries(string p_QueriesFieldValue);

		IEnumerable<Sitecore.Data.ID> ParseTopResultDocumentItemIds(string p_DocumentsFieldValue);
	}
}
