/*
 * Reports the names of the Sitecore context database and context content database. It returns an
 * empty string instead of null when the context has no such database.
 */
using Sitecore.Data;

namespace Aldevel.Framework.Databases
{
  public class SitecoreContextDatabaseProvider : ISitecoreContextDatabaseProvider
  {
    #region ISitecoreContextDatabaseProvider Members

    public string GetCurrentDatabaseName()
    {
      Database currentDatabase = Sitecore.Context.Database;

      if (currentDatabase == null)
      {
        return "";
      }

      return currentDatabase.Name;
    }

    public string GetCurrentContentDatabaseName()
    {
      Database currentContentDatabase = Sitecore.Context.ContentDatabase;

      if (currentContentDatabase == null)
      {
        return "";
      }

      return currentContentDatabase.Name;
    }

    #endregion
  }
}
