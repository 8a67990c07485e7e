/*
 * Holds an item's identifier and path as two settable strings, both set by the constructor.
 */
namespace Aldevel.SearchProvider.Applications.Admin
{
  public class AldevelDatabaseItem
  {
    public string Id
    {
      get;
      set;
    }

    public string Path
    {
      get;
      set;
    }

    public AldevelDatabaseItem(string p_Id, string p_Path)
    {
      this.Id = p_Id;
      this.Path = p_Path;
    }
  }
}
