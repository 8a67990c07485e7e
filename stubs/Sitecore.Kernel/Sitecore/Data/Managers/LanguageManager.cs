// Stand-in for the host's Sitecore.Data.Managers.LanguageManager: a database's languages are the items under /sitecore/system/Languages, by name.
using System.Collections.Generic;
using System.Linq;
using Sitecore.Collections;
using Sitecore.Globalization;

namespace Sitecore.Data.Managers
{
    public static class LanguageManager
    {
        public static Language DefaultLanguage => Language.Parse(Configuration.Settings.GetSetting("DefaultLanguage", "en"));

        public static IEnumerable<Language> GetLanguages(Database database)
        {
            var folder = database.GetItem("/sitecore/system/Languages");
            return folder == null ? Enumerable.Empty<Language>() : folder.GetChildren(ChildListOptions.None).Select(item => Language.Parse(item.Name)).ToList();
        }
    }
}
