/*
 * For each database name, compares a hash of that database's current top result configuration
 * items with the hash stored after the last synchronization. When they differ, or synchronization
 * is forced, the items are trimmed for each index configuration and handed to a handler created
 * for it, and then the new hash is stored. The manager supplies the stored hash and the items, the
 * hasher computes the new hash, and the index fetcher utilities map the database to index
 * configurations and their source hashes. The new hash is written only after every handler call
 * for that database returns, so an exception from a handler leaves the old hash in place.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using Aldevel.AbstractLayer.TopResults;
using Aldevel.AdminService;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;
using Aldevel.Framework.TopResults;
using Aldevel.SearchProvider.ContentSearch;

namespace Aldevel.SearchProviderBase.TopResults
{
	/// <summary>
	///   This class is responsible for synchronizing the content of
	///   a query repository and its query configurations with Aldevel
	///   for Enterprise.
	/// </summary>
	public class TopResultsSynchronizationPerformer : ITopResultsSynchronizationPerformer
	{
		#region Class definitions

		private readonly IAdminModuleTopResultsHandlerFactory m_TopResultsHandlerFactory;
		private readonly ITopResultsManager m_TopResultsManager;
		private readonly ICommonTopResultHasher m_TopResultHasher;
		private readonly IAldevelIndexFetcherUtilities m_AldevelIndexFetcherUtilities;

		#endregion

		#region Constructors

		/// <summary>
		///   Initializes a new instance of the <see cref="TopResultsSynchronizationPerformer" /> class.
		/// </summary>
		public TopResultsSynchronizationPerformer() :
			this(new SitecoreFactoryWrapper(), new CommonTopResultHasher())
		{
		}

		/// <summary>
		/// Builds the handler factory's comparer on the same hasher instance that this class uses
		/// for change detection.
		/// </summary>
		private TopResultsSynchronizationPerformer(ISitecoreFactory p_SitecoreFactory, ICommonTopResultHasher p_CommonTopResultHasher) :
			this(new AdminModuleTopResultsHandlerFactory(new AdminServiceClientFactory(), new TopResultComparer(p_CommonTopResultHasher), new TopResultSitecoreKeyHandler()), new TopResultsManager(p_SitecoreFactory), p_CommonTopResultHasher, new AldevelIndexFetcherUtilities(new AldevelIndexFetcher()))
		{
		}

		/// <summary>
		///   Initializes a new instance of the <see cref="TopResultsSynchronizationPerformer" /> class.
		/// </summary>
		/// <param name="p_TopResultsHandlerFactory"> The top results handler factory. </param>
		/// <param name="p_TopResultsManager"> The top results manager. </param>
		/// <param name="p_TopResultHasher"> The top result hasher. </param>
		/// <param name="p_AldevelIndexFetcherUtilities"> The Aldevel index fetcher utilities. </param>
		public TopResultsSynchronizationPerformer(IAdminModuleTopResultsHandlerFactory p_TopResultsHandlerFactory, ITopResultsManager p_TopResultsManager, ICommonTopResultHasher p_TopResultHasher, IAldevelIndexFetcherUtilities p_AldevelIndexFetcherUtilities)
		{
			Precondition.NotNull(p_TopResultsHandlerFactory, () => p_TopResultsHandlerFactory);
			Precondition.NotNull(p_TopResultsManager, () => p_TopResultsManager);
			Precondition.NotNull(p_TopResultHasher, () => p_TopResultHasher);
			Precondition.NotNull(p_AldevelIndexFetcherUtilities, () => p_AldevelIndexFetcherUtilities);

			m_TopResultsHandlerFactory = p_TopResultsHandlerFactory;
			m_TopResultsManager = p_TopResultsManager;
			m_TopResultHasher = p_TopResultHasher;
			m_AldevelIndexFetcherUtilities = p_AldevelIndexFetcherUtilities;
		}

		#endregion

		#region ITopResultsSynchronizationPerformer Members

		public void SynchronizeTopResults(IEnumerable<string> p_Databases, bool p_ForceToSynchronize)
		{
			s_Logger.TraceEntering("SynchronizeTopResults");
			Precondition.NotNull(p_Databases, () => p_Databases);

			foreach (var database in p_Databases)
			{
				// The manager reads this from the core database properties and returns 0 when no
				// hash was ever stored for this database.
				int lastHashCode = m_TopResultsManager.GetLastUpdatedTopResultsHashCodeForDatabase(database);
				var topResultItems = m_TopResultsManager.GetTopResultConfigurationItemsForDatabase(database);
				int hashCode = m_TopResultHasher.GetHashCode(topResultItems);

				// A forced call skips the comparison, so the handlers run even when nothing
				// changed.
				if (p_ForceToSynchronize || hashCode != lastHashCode)
				{
					s_Logger.Debug("Must update top results. Either the hash code changed or synchronization was forced (last hash code={0}, actual hash code={1}, forced={2}).", lastHashCode, hashCode, p_ForceToSynchronize);

					// Each entry pairs one index configuration with the source hashes it covers
					// for this database.
					var indexConfigurationInfo = m_AldevelIndexFetcherUtilities.GetSourceHashesByIndexConfigurationForDatabase(database);

					foreach (KeyValuePair<AldevelIndexConfiguration, IList<string>> pair in indexConfigurationInfo)
					{
						var topResultHandler = m_TopResultsHandlerFactory.CreateTopResultsHandler(pair.Key);

						// An item whose documents all match the source hashes passes unchanged,
						// one with only some matching is rebuilt with just those, and one with
						// none is dropped; for example, 3 documents with 2 matching gives a new
						// item holding those 2.
						var trimmedTopResultItems = m_TopResultsManager.GetTopResultConfigurationItemsForSourceHashes(topResultItems, pair.Value);

						// The full source hash list goes with the trimmed items, and the force
						// flag is passed through unchanged.
						topResultHandler.UpdateTopResults(trimmedTopResultItems, pair.Value, p_ForceToSynchronize);
					}

					s_Logger.Debug("Top results updated in CES, updating the IDs on Sitecore items.");

					// Storing the hash last means a failure in any handler above keeps the old
					// value.
					m_TopResultsManager.SetLastUpdatedTopResultsHashCodeForDatabase(database, hashCode);
				}
			}
			s_Logger.TraceExiting("SynchronizeTopResults");
		}

		#endregion

		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
	}
}
