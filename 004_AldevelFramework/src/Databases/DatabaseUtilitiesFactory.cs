/*
 * Creates a new DatabaseUtilities around the given database wrapper on every call, after a
 * Precondition null check on the wrapper.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;

namespace Aldevel.Framework.Databases
{
  public class DatabaseUtilitiesFactory : IDatabaseUtilitiesFactory
  {
    #region IDatabaseUtilitiesFactory Members

    public IDatabaseUtilities GetUtilities(IDatabaseWrapper p_Database)
    {
      Precondition.NotNull(p_Database, () => p_Database);

      return new DatabaseUtilities(p_Database);
    }

    #endregion
  }
}
