/*
 * Declares the top-result operations: creating the repository item at a path, reading configured
 * TopResultItem values for a database, narrowing a set of items by source hashes, and reading or
 * storing a last-updated hash code for each database. The overloads that take several database
 * names are marked Obsolete, and each points to the matching single-database form.
 */
namespace Aldevel.SearchProviderBase.TopResults
{
	using System;
	using System.Collections.Generic;
	using Aldevel.Framework.Databases;
	using Aldevel.Framework.TopResults;

	public interface ITopResultsManager
	{
		void CreateTopResultRepositoryItem(string p_RepositoryItemPath);

		[Obsolete("Use the \"GetLastUpdatedTopResultsHashCodeForDatabase(string)\" instead.")]
		int GetLastUpdatedTopResultsHashCodeForDatabases(IEnumerable<string> p_DatabaseNames);

		int GetLastUpdatedTopResultsHashCodeForDatabase(string p_DatabaseName);

		IEnumerable<TopResultItem> GetTopResultConfigurationItemsForDatabase(IDatabaseWrapper p_Database);

		[Obsolete("Use the \"GetTopResultConfigurationItemsForDatabase(string)\" instead.")]
		IEnumerable<TopResultItem> GetTopResultConfigurationItemsForDatabases(IEnumerable<string> p_DatabaseNames);

		IEnumerable<TopResultItem> GetTopResultConfigurationItemsForDatabase(string p_DatabaseName);

		IEnumerable<TopResultItem> GetTopResultConfigurationItemsForSourceHashes(IEnumerable<TopResultItem> p_TopResultItems, IEnumerable<string> p_SourceHashes);

		[Obsolete("Use the \"SetLastUpdatedTopResultsHashCodeForDatabase(string, int)\" instead.")]
		void SetLastUpdatedTopResultsHashCodeForDatabases(IEnumerable<string> p_DatabaseNames, int p_HashCode);

		void SetLastUpdatedTopResultsHashCodeForDatabase(string p_DatabaseName, int p_HashCode);
	}
}
