using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Sitecore.Data;
using Sitecore.Data.Managers;
using Sitecore.Globalization;

namespace Aldevel.Framework.Databases
{
  /// <summary>
  /// Item lookups against one wrapped database, with a language fallback.
  /// </summary>
  public class DatabaseUtilities : IDatabaseUtilities
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    private readonly IDatabaseWrapper m_Database;

    #region IDatabaseUtilities Members

    /// <summary>
    ///   Get an Item specified in the preferred language or returns the default item from the default language.
    /// </summary>
    /// <param name="p_ItemId">The item to get.</param>
    /// <param name="p_PreferredLanguage">The language in which to get the item.</param>
    /// <returns>The item.</returns>
    public IItem GetItemOrDefault(ID p_ItemId, Language p_PreferredLanguage)
    {
      s_Logger.TraceEntering("GetItemOrDefault");
      Precondition.NotNull(p_ItemId, () => p_ItemId);
      Precondition.NotNull(p_PreferredLanguage, () => p_PreferredLanguage);

      IItem item = m_Database.GetItem(p_ItemId.ToString(), p_PreferredLanguage);

      // An item with no versions in the preferred language counts as missing.
      if (item == null || item.Versions == null || !item.Versions.HasVersion())
      {
        s_Logger.Debug( "The item \"{0}\" does not exist for language \"{1}\". Falling back to default language.", p_ItemId, p_PreferredLanguage );
        // The default language is passed explicitly, not the context language. The result may
        // still be null.
        item = m_Database.GetItem(p_ItemId.ToString(), LanguageManager.DefaultLanguage);
      }

      s_Logger.TraceExiting("GetItemOrDefault");

      return item;
    }

    #endregion

    public DatabaseUtilities(IDatabaseWrapper p_Database)
    {
      Precondition.NotNull(p_Database, () => p_Database);

      m_Database = p_Database;
    }
  }
}
