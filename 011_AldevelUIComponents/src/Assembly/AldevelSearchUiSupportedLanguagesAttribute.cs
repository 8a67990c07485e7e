using System;
using System.Collections.Generic;
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Components.Assembly
{
  /// This class can be used to locate the supported UI languages in the assembly.
  [AttributeUsage(AttributeTargets.Assembly)]
  public class AldevelSearchUiSupportedLanguagesAttribute : Attribute
  {
    /// This property points to the supported UI languages.
    public IList<string> AldevelSearchUiSupportedLanguages { get; }

    /// The constructor that takes a string as an argument.
    /// <param name="p_AldevelSearchUiSupportedLanguages">The supported UI languages.</param>
    public AldevelSearchUiSupportedLanguagesAttribute(string p_AldevelSearchUiSupportedLanguages)
    {
      Precondition.NotEmpty(p_AldevelSearchUiSupportedLanguages, () => p_AldevelSearchUiSupportedLanguages);
      // Split on commas only, with no trimming, so "en, fr" yields "en" and " fr" with a leading
      // space.
      AldevelSearchUiSupportedLanguages = p_AldevelSearchUiSupportedLanguages.Split(',');
    }
  }
}
