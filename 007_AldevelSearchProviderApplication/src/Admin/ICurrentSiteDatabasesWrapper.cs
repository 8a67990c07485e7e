/*
 * Gives access to the current site's database and content database, and a flag about validating
 * the content database.
 */
using Aldevel.Framework.Databases;

namespace Aldevel.SearchProvider.Applications.Admin
{
    public interface ICurrentSiteDatabasesWrapper
    {
        #region Properties

        IDatabaseWrapper Database { get; }

        IDatabaseWrapper ContentDatabase { get; }

        bool ValidateContentDatabase { get; }

        #endregion
    }
}
