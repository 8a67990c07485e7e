/*
 * Reads a semicolon-separated list of database names from DatabasesToSynchronize and passes it to
 * an ITopResultsSynchronizationPerformer, never forcing synchronization. The parameterless
 * constructor builds a default TopResultsSynchronizationPerformer, while the other constructor
 * accepts an injected one. Set the property before calling Run, because the list is parsed on each
 * Run call and not earlier.
 */
namespace Aldevel.SearchProvider.Agents
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;
	using Aldevel.Framework.CNL;
	using Aldevel.Framework.Log;
	using Aldevel.SearchProviderBase.TopResults;

	public class SynchronizeTopResults
	{
		public SynchronizeTopResults()
			: this(new TopResultsSynchronizationPerformer())
		{
		}

		public SynchronizeTopResults(ITopResultsSynchronizationPerformer p_TopResultsSynchronizationPerformer)
		{
			Precondition.NotNull(p_TopResultsSynchronizationPerformer, () => p_TopResultsSynchronizationPerformer);

			m_TopResultsSynchronizationPerformer = p_TopResultsSynchronizationPerformer;
		}

		public string DatabasesToSynchronize { get; set; }

		public void Run()
		{
			s_Logger.TraceEntering("Run");

			// A null or empty property gives an empty sequence, and the performer is still called
			// with that empty sequence.
			IEnumerable<string> databaseNames = ParseDatabaseNames();

			// False goes to p_ForceToSynchronize, so this call never forces a synchronization.
			m_TopResultsSynchronizationPerformer.SynchronizeTopResults(databaseNames, false);

			s_Logger.TraceExiting("Run");
		}

		private IEnumerable<string> ParseDatabaseNames()
		{
			IEnumerable<string> databaseNames = Enumerable.Empty<string>();

			if (!string.IsNullOrEmpty(DatabasesToSynchronize))
			{
				// RemoveEmptyEntries drops blank segments, so "web;;master;" yields "web" and
				// "master". Names are not trimmed, so "web; master" yields " master" with its
				// leading space.
				databaseNames = DatabasesToSynchronize.Split(new char[]
				{
					';',
				},
				StringSplitOptions.RemoveEmptyEntries);
			}

			return databaseNames;
		}

		private readonly ITopResultsSynchronizationPerformer m_TopResultsSynchronizationPerformer;

		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	}
}
