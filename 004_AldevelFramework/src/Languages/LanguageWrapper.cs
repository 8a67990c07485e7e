/*
 * Holds a Sitecore Language behind ILanguageWrapper, passing it through Precondition.NotNull
 * before storing it in a read-only property.
 */
using Aldevel.Framework.CNL;

using Sitecore.Globalization;

namespace Aldevel.Framework.Languages
{
  public class LanguageWrapper : ILanguageWrapper
  {
    public LanguageWrapper( Language p_Language )
    {
      Precondition.NotNull( p_Language, () => p_Language );

      SitecoreLanguage = p_Language;
    }

    public Language SitecoreLanguage { get; }
  }
}
