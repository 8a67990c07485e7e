/*
 * Reads the Sitecore request context: client page, current item, site, database, device, job, user
 * and culture, plus user status checks and page editor mode checks. The database and user getters
 * that return wrappers have counterparts that return only the name as a string.
 */
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Jobs;
using Aldevel.Framework.Security;
using Aldevel.Framework.Sites;

namespace Aldevel.Framework.Utils
{
  public interface ISitecoreContext
  {
    IClientPage ClientPage { get; }

    string GetCurrentCultureName();

    ISiteContext GetCurrentSite();

    IItem GetItem();

    string GetTwoLetterISOCultureName();

    string GetLanguageName();

    IDatabaseWrapper GetCurrentDatabase();

    string GetCurrentDatabaseName();

    string GetCurrentDeviceName();

    IJob GetCurrentJob();

    IUser GetCurrentUser();

    string GetCurrentUserName();

    bool IsCurrentUserAdministrator();

    bool IsCurrentUserAuthenticated();

    bool IsEditingInPageEditor();

    bool IsPreviewingInPageEditor();

    bool IsPreviewingInPageEditorWithSimulatedDevice();
  }
}
