using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.TopResults;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.TopResults;

using Sitecore.Data;
using Sitecore.SecurityModel;

namespace Aldevel.SearchProviderBase.TopResults
{
	/// <summary>
	///   Aldevel class to manage the creation, update and deletion of top result repository
	///   for specific databases. 
	/// </summary>
	public class TopResultsManager : ITopResultsManager
	{
		private readonly ISitecoreFactory m_SitecoreFactory;
		private readonly string m_RepositoryItemPath;
		private readonly ITopResultsManagerUtilities m_Utilities;
		private readonly ITopResultItemBuilder m_TopResultItemBuilder;
		/// <summary>
		/// The stored fingerprints live in these properties. The public constructor takes them from
		/// the core database, so one store serves every content database, each under its own key.
		/// </summary>
		private readonly IDatabaseProperties m_DatabaseProperties;

		/// <summary>
		///   Creates a new instance of <see cref="TopResultsManager" />.
		/// </summary>
		/// <param name="p_SitecoreFactory"> The sitecore factory. </param>
		public TopResultsManager(ISitecoreFactory p_SitecoreFactory) :
			this(p_SitecoreFactory, new AldevelSettings(new SettingsWrapper()).TopResultsRepositoryItemPath, new AldevelIndexFetcher(), new IndexableWrapperFactory(), new PipelineRunnerHandler(new PipelineRunner()), p_SitecoreFactory.GetDatabase("core").Properties)
		{
		}

		/// <summary>
		///   Creates a new instance of <see cref="TopResultsManager" />.
		/// </summary>
		/// <param name="p_SitecoreFactory"> The sitecore factory. </param>
		/// <param name="p_TopResultConfigurationRepositoryItemPath"> The query configuration repository item path. </param>
		/// <param name="p_AldevelIndexFetcher"> The Aldevel index fetcher. </param>
		/// <param name="p_IndexableWrapperFactory"> The indexable wrapper factory. </param>
		/// <param name="p_PipelineRunnerHandler"> The pipeline runner handler. </param>
		/// <param name="p_DatabaseProperties"> The database extension properties. </param>
		internal TopResultsManager(ISitecoreFactory p_SitecoreFactory, string p_TopResultConfigurationRepositoryItemPath, IAldevelIndexFetcher p_AldevelIndexFetcher, IIndexableWrapperFactory p_IndexableWrapperFactory, IPipelineRunnerHandler p_PipelineRunnerHandler, IDatabaseProperties p_DatabaseProperties) :
			this(p_SitecoreFactory, p_TopResultConfigurationRepositoryItemPath, new TopResultsManagerUtilities(), new TopResultItemBuilder(new AldevelIndexFetcherUtilities(p_AldevelIndexFetcher), new TopResultsManagerUtilities(), p_IndexableWrapperFactory, p_PipelineRunnerHandler, new DatabaseUtilitiesFactory()), p_DatabaseProperties)
		{
		}

		/// <summary>
		///   Creates a new instance of <see cref="TopResultsManager" />.
		/// </summary>
		/// <param name="p_SitecoreFactory"> The sitecore factory. </param>
		/// <param name="p_TopResultConfigurationRepositoryItemPath"> The query configuration item path. </param>
		/// <param name="p_TopResultsManagerUtilities"> The manager utilities. </param>
		/// <param name="p_TopResultItemBuilder"> The query config builder. </param>
		/// <param name="p_DatabaseProperties"> The database extension properties. </param>
		internal TopResultsManager(ISitecoreFactory p_SitecoreFactory, string p_TopResultConfigurationRepositoryItemPath, ITopResultsManagerUtilities p_TopResultsManagerUtilities, ITopResultItemBuilder p_TopResultItemBuilder, IDatabaseProperties p_DatabaseProperties)
		{
			// An empty repository path is rejected here, so later lookups can pass it on without
			// checking it again.
			Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);
			Precondition.NotEmpty(p_TopResultConfigurationRepositoryItemPath, () => p_TopResultConfigurationRepositoryItemPath);
			Precondition.NotNull(p_TopResultsManagerUtilities, () => p_TopResultsManagerUtilities);
			Precondition.NotNull(p_TopResultItemBuilder, () => p_TopResultItemBuilder);
			Precondition.NotNull(p_DatabaseProperties, () => p_DatabaseProperties);

			m_SitecoreFactory = p_SitecoreFactory;
			m_RepositoryItemPath = p_TopResultConfigurationRepositoryItemPath;
			m_Utilities = p_TopResultsManagerUtilities;
			m_TopResultItemBuilder = p_TopResultItemBuilder;
			m_DatabaseProperties = p_DatabaseProperties;
		}

		#region ITopResultsManager Members

		/// <summary>
		/// Creates the repository item in master only when it is missing. If master cannot be
		/// obtained, whether through the exception below or a null result, or if the template is
		/// not found, the call returns without doing anything and reports nothing.
		/// </summary>
		public void CreateTopResultRepositoryItem(string p_RepositoryItemPath)
		{
			Precondition.NotEmpty(p_RepositoryItemPath, () => p_RepositoryItemPath);

			IDatabaseWrapper masterDatabase = null;
			try
			{
				masterDatabase = m_SitecoreFactory.GetDatabase("master");
			}
			catch (InvalidOperationException)
			{
				//If the master database does not exists, we cannot create the item. 
			}

			if (masterDatabase == null)
			{
				return;
			}

			if (masterDatabase.GetItem(p_RepositoryItemPath) == null)
			{
				var template = masterDatabase.GetTemplateItem("{5F7CDB74-7413-47BA-B77C-2C405F9AE6AF}");

				if (template != null)
				{
					// Security checks are turned off so the path can be created whatever rights
					// the current user has.
					using (new SecurityDisabler())
					{
						masterDatabase.CreateItemPath(p_RepositoryItemPath, template);
					}
				}
			}
		}

		/// <summary>
		///   Gets the last updated query configuration hash code for the specified databases.
		/// </summary>
		/// <param name="p_DatabaseNames"> The list of databases. </param>
		/// <returns> The hash code for these databases. </returns>
		[System.Obsolete("Use the \"GetLastUpdatedTopResultsHashCodeForDatabase(string)\" instead.")]
		public int GetLastUpdatedTopResultsHashCodeForDatabases(IEnumerable<string> p_DatabaseNames)
		{
			// The set of names is reduced to one key string, so this reads a different fingerprint
			// from any single-database key. An empty list joins to an empty string, which the
			// NotEmpty precondition of the called method rejects.
			s_Logger.TraceEntering("GetLastUpdatedTopResultsHashCodeForDatabases");
			Precondition.NotNull(p_DatabaseNames, () => p_DatabaseNames);

			string databaseKey = JoinDatabaseNames(p_DatabaseNames);

			int hashCode = GetLastUpdatedTopResultsHashCodeForDatabase(databaseKey);

			s_Logger.TraceExiting("GetLastUpdatedTopResultsHashCodeForDatabases");

			return hashCode;
		}

		/// <summary>
		///   Gets the last updated query configuration hash code for the specified database.
		/// </summary>
		/// <param name="p_DatabaseName"> The database name. </param>
		/// <returns> The hash code for this database. </returns>
		public int GetLastUpdatedTopResultsHashCodeForDatabase(string p_DatabaseName)
		{
			s_Logger.TraceEntering("GetLastUpdatedTopResultsHashCodeForDatabase");
			Precondition.NotEmpty(p_DatabaseName, () => p_DatabaseName);

			string databaseKey = GetLastUpdateHashCodeKeyForDatabase(p_DatabaseName);
			// Returns 0 when no fingerprint has been stored for this database yet.
			int hashCode = m_DatabaseProperties.GetIntValue(databaseKey, 0);
			s_Logger.Debug("Getting hash code for database ({0}). Key is ({1}). HashCode is ({2}).", p_DatabaseName, databaseKey, hashCode);

			s_Logger.TraceExiting("GetLastUpdatedTopResultsHashCodeForDatabase");

			return hashCode;
		}

		/// <summary>
		///   Gets the top result configuration items for the specified list of databases.
		/// </summary>
		/// <param name="p_Database"> The database instance. </param>
		/// <returns> The list of top result configuration collected from the database. </returns>
		public IEnumerable<TopResultItem> GetTopResultConfigurationItemsForDatabase(IDatabaseWrapper p_Database)
		{
			s_Logger.TraceEntering("GetTopResultConfigurationItemsForDatabase");
			Precondition.NotNull(p_Database, () => p_Database);

			var topResultItems = new List<TopResultItem>();

			IEnumerable<IItem> topResultConfigurationItems = m_Utilities.GetTopResultConfigurationItems(p_Database, m_RepositoryItemPath);

			// A null or empty set of configuration items gives an empty list, not null.
			if (topResultConfigurationItems != null && topResultConfigurationItems.Any())
			{
				// After expansion each language version is a separate item, so one configuration
				// can produce several TopResultItems.
				IEnumerable<IItem> expandedList = m_Utilities.ExpandTopResultConfigurationLanguages(p_Database, topResultConfigurationItems);

				if (expandedList != null)
				{
					foreach (IItem queryConfigurationItem in expandedList.Where(queryConfigurationItem => queryConfigurationItem != null))
					{
						TopResultItem topResultItem = m_TopResultItemBuilder.BuildTopResultItem(queryConfigurationItem);
						// A configuration is kept only if it has at least one query and at least
						// one document.
						if (topResultItem.Queries.Any() && topResultItem.DocumentItems.Any())
						{
							topResultItems.Add(topResultItem);
						}
					}
				}
			}

			s_Logger.TraceExiting("GetTopResultConfigurationItemsForDatabase");

			return topResultItems;
		}

		/// <summary>
		///   Gets the top result configuration items for the specified list of databases.
		/// </summary>
		/// <param name="p_DatabaseNames"> The list of database names. </param>
		/// <returns> The list of top result configuration collected from the specified database names. </returns>
		[System.Obsolete("Use the \"GetTopResultConfigurationItemsForDatabase(string)\" instead.")]
		public IEnumerable<TopResultItem> GetTopResultConfigurationItemsForDatabases(IEnumerable<string> p_DatabaseNames)
		{
			s_Logger.TraceEntering("GetTopResultConfigurationItemsForDatabases");
			Precondition.NotNull(p_DatabaseNames, () => p_DatabaseNames);

			var topResultItems = new List<TopResultItem>();

			foreach (string databaseName in p_DatabaseNames)
			{
				// The results of each database are concatenated, so a name given twice contributes
				// its items twice.
				topResultItems.AddRange(GetTopResultConfigurationItemsForDatabase(databaseName));
			}

			s_Logger.TraceExiting("GetTopResultConfigurationItemsForDatabases");

			return topResultItems;
		}

		/// <summary>
		///   Gets the top result configuration items for the specified list of databases.
		/// </summary>
		/// <param name="p_DatabaseName"> The database name. </param>
		/// <returns> The list of top result configuration collected from the specified database name. </returns>
		public IEnumerable<TopResultItem> GetTopResultConfigurationItemsForDatabase(string p_DatabaseName)
		{
			s_Logger.TraceEntering("GetTopResultConfigurationItemsForDatabase");
			Precondition.NotEmpty(p_DatabaseName, () => p_DatabaseName);

			var topResultItems = new List<TopResultItem>();

			s_Logger.Trace("Getting top result configuration items for database: \"{0}\".", p_DatabaseName);
				
			if (!string.IsNullOrEmpty(p_DatabaseName))
			{
				IDatabaseWrapper database = m_SitecoreFactory.GetDatabase(p_DatabaseName);

				// When the factory returns null for the name, the result is an empty list rather
				// than an error.
				if (database != null)
				{
					var topResultItemsPerDatabase = GetTopResultConfigurationItemsForDatabase(database);

					topResultItems.AddRange(topResultItemsPerDatabase);
				}
			}

			s_Logger.TraceExiting("GetTopResultConfigurationItemsForDatabase");

			return topResultItems;
		}

		/// <summary>
		///   Gets the top result configuration query items for the specified list of source hashes.
		/// </summary>
		/// <param name="p_TopResultItems"> The list of top result items. </param>
		/// <param name="p_SourceHashes"> The list of source hashes. </param>
		/// <returns> The list of top result configuration query items corresponding to the specified source hashes. </returns>
		public IEnumerable<TopResultItem> GetTopResultConfigurationItemsForSourceHashes(IEnumerable<TopResultItem> p_TopResultItems, IEnumerable<string> p_SourceHashes)
		{
			s_Logger.TraceEntering("GetTopResultConfigurationItemsForSourceHashes");
			Precondition.NotNull(p_TopResultItems, () => p_TopResultItems);
			Precondition.NotNull(p_SourceHashes, () => p_SourceHashes);

			var filteredTopResultItems = new List<TopResultItem>();

			// Each item has three possible outcomes. If all documents match, the same instance is
			// kept. If some match, a copy is added with only those documents but the same ID,
			// language and queries. If none match, the item is dropped. Example: 3 documents, 2 of
			// them in the given sources, gives a copy with 2.
			foreach (TopResultItem topResultItem in p_TopResultItems)
			{
				IEnumerable<TopResultDocumentItem> filteredDocumentItems = topResultItem.GetDocumentItemsBySourceHashes(p_SourceHashes);

				if (filteredDocumentItems.Count() == topResultItem.DocumentItems.Count)
				{
					filteredTopResultItems.Add(topResultItem);
				}
				else if (filteredDocumentItems.Any())
				{
					filteredTopResultItems.Add(new TopResultItem(topResultItem.DatabaseName, topResultItem.ItemId, topResultItem.Language, filteredDocumentItems.ToList(), topResultItem.Queries));
				}
			}

			s_Logger.TraceExiting("GetTopResultConfigurationItemsForSourceHashes");

			return filteredTopResultItems;
		}

		/// <summary>
		///   Sets the last updated query configuration hash code for the specified databases.
		/// </summary>
		/// <param name="p_DatabaseNames"> The list of databases. </param>
		/// <param name="p_HashCode"> The hash code. </param>
		[System.Obsolete("Use the \"SetLastUpdatedTopResultsHashCodeForDatabase(string, int)\" instead.")]
		public void SetLastUpdatedTopResultsHashCodeForDatabases(IEnumerable<string> p_DatabaseNames, int p_HashCode)
		{
			s_Logger.TraceEntering("SetLastUpdatedTopResultsHashCodeForDatabases");
			Precondition.NotNull(p_DatabaseNames, () => p_DatabaseNames);

			string databaseKey = JoinDatabaseNames(p_DatabaseNames);

			SetLastUpdatedTopResultsHashCodeForDatabase(databaseKey, p_HashCode);

			s_Logger.TraceExiting("SetLastUpdatedTopResultsHashCodeForDatabases");
		}

		/// <summary>
		///   Sets the last updated query configuration hash code for the specified databases.
		/// </summary>
		/// <param name="p_DatabaseName"> The database name. </param>
		/// <param name="p_HashCode"> The hash code. </param>
		public void SetLastUpdatedTopResultsHashCodeForDatabase(string p_DatabaseName, int p_HashCode)
		{
			s_Logger.TraceEntering("SetLastUpdatedTopResultsHashCodeForDatabase");
			Precondition.NotEmpty(p_DatabaseName, () => p_DatabaseName);

			// Uses the same key derivation as the getter, so a value set here is the one read
			// back.
			string databaseKey = GetLastUpdateHashCodeKeyForDatabase(p_DatabaseName);
			s_Logger.Debug("Setting hash code for database ({0}). Key is ({1}). HashCode is ({2}).", p_DatabaseName, databaseKey, p_HashCode);
			m_DatabaseProperties.SetIntValue(databaseKey, p_HashCode);

			s_Logger.TraceExiting("SetLastUpdatedTopResultsHashCodeForDatabase");
		}

		#endregion

		/// <summary>
		///   Gets the last update hash code key for database.
		/// </summary>
		/// <param name="p_DatabaseName"> The database name. </param>
		/// <returns> The hash code database key. </returns>
		private string GetLastUpdateHashCodeKeyForDatabase(string p_DatabaseName)
		{
			// The key is the prefix followed by 40 lowercase hex characters, because SHA-1 yields
			// 20 bytes and each byte becomes two characters. Its length stays fixed whatever the
			// database name.
			string descriptor = ComputeHashCodeForDatabaseName(p_DatabaseName);
			return "topResultsLastUpdateHashCode_" + descriptor;
		}

		/// <summary>
		///   Computes the hash code of the specified database name.
		/// </summary>
		/// <param name="p_DatabaseName"> The database name. </param>
		/// <returns> A string representing the hash code for the specified database name. </returns>
		private string ComputeHashCodeForDatabaseName(string p_DatabaseName)
		{
			var sha1CryptoService = new SHA1CryptoServiceProvider();

			// Hashing the UTF-8 bytes makes the key case sensitive, so names differing only in
			// case get different keys. Unlike string.GetHashCode, the result is the same across
			// processes and restarts, which a stored key needs.
			byte[] hash = sha1CryptoService.ComputeHash(Encoding.UTF8.GetBytes(p_DatabaseName));

			return string.Join("", hash.Select(b => b.ToString("x2")));
		}

		/// <summary>
		///   Joins the database names into a semi colon separated list.
		/// </summary>
		/// <param name="p_DatabaseNames"> The database names. </param>
		/// <returns> The list of combined database names. </returns>
		private string JoinDatabaseNames(IEnumerable<string> p_DatabaseNames)
		{
			// Sorting makes the key independent of input order, so web and master in either order
			// join to "master;web". Duplicates are kept, so a repeated name changes the key.
			return string.Join(";", p_DatabaseNames.OrderBy(name => name));
		}

		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
	}
}
