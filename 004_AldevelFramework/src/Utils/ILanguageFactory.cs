/*
 * Parses text into a Sitecore Language using the try pattern, and lists all languages of a
 * database as wrappers.
 */
using System.Collections.Generic;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Languages;
using Sitecore.Globalization;

namespace Aldevel.Framework.Utils
{
  public interface ILanguageFactory
  {
    bool TryParse(string p_Text, out Language p_Language);
    IEnumerable<ILanguageWrapper> GetAllLanguages(IDatabaseWrapper p_Database);
  }
}
