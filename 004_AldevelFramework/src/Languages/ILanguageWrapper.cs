/*
 * Wraps a Sitecore Language and exposes the underlying instance.
 */
using Sitecore.Globalization;

namespace Aldevel.Framework.Languages
{
  public interface ILanguageWrapper
  {
    Language SitecoreLanguage { get; }
  }
}
