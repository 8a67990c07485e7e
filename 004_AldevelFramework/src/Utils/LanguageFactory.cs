/*
 * Turns language names into Sitecore Language objects and lists a database's languages as
 * ILanguageWrapper values.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Languages;
using Sitecore.Data.Managers;
using Sitecore.Globalization;

namespace Aldevel.Framework.Utils
{
    public class LanguageFactory : ILanguageFactory
    {
        public bool TryParse(string p_Text, out Language p_Language)
        {
            p_Language = null;

            bool isParsed = false;

            // Null or empty text returns false with a null language, without calling
            // Language.TryParse.
            if (!string.IsNullOrEmpty(p_Text))
            {
                isParsed = Language.TryParse(p_Text, out p_Language);
            }

            return isParsed;
        }

        public IEnumerable<ILanguageWrapper> GetAllLanguages(IDatabaseWrapper p_Database)
        {
            // Lazy: the wrappers are created only as the result is enumerated.
            return LanguageManager.GetLanguages(p_Database.SitecoreDatabase).Select(language => new LanguageWrapper(language));
        }
    }
}
