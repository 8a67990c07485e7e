/*
 * Single operation that synchronizes top results for named databases, with a force flag.
 */
namespace Aldevel.SearchProviderBase.TopResults
{
	using System.Collections.Generic;

	public interface ITopResultsSynchronizationPerformer
	{
		void SynchronizeTopResults(IEnumerable<string> p_DatabaseNames, bool p_ForceToSynchronize);
	}
}
