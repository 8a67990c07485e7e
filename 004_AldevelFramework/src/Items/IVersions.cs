/*
 * Queries an item's versions and fetches its latest version as an IItem.
 */
namespace Aldevel.Framework.Items
{
  public interface IVersions
  {
    bool HasVersion();
    bool IsLatestVersion();

    IItem GetLatestVersion();
  }
}
