
/*
 * Declares a check returning bool?, which may be null, plus disable and enable operations for
 * permissions indexing.
 */
namespace Aldevel.SearchProvider.Configuration
{
  public interface IIndexPermissionsConfigurationUpdater
  {
    bool? IsIndexPermissionsEnabled();
    void DisablePermissionsIndexing();
    void EnablePermissionsIndexing();
  }
}
