/*
 * Carries the index path used to build the certificate path.
 */
namespace Aldevel.SearchProvider.Applications.Configuration
{
	public class IndexPathConfigurationValues
	{
		public string CesIndexPath { get; set; }
	}
}
