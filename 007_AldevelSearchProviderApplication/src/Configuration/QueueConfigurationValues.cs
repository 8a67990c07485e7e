/*
 * Holds queue connection settings exchanged between the handler and its callers.
 */
namespace Aldevel.SearchProvider.Applications.Configuration
{
	public class QueueConfigurationValues
	{
		public string QueuePassword { get; set; }

		public string QueueUri { get; set; }

		public string QueueUsername { get; set; }
	}
}
