/*
 * Contract resolving the supported UI culture name and, from a culture name and a list of culture
 * file names, the matching local or CDN culture file.
 */
using System.Collections.Generic;

namespace Aldevel.UI.Components.Helpers
{
  public interface IUiPropertiesHelper
  {
    #region Methods

    string GetAldevelUiSupportedCultureName();

    string GetAldevelUiSupportedCultureFile(string p_CulturesPath, IList<string> p_CdnCultureFileNames,
      string p_CurrentCultureName);

    string GetAldevelUiSupportedCultureCdnFile(string p_CdnCulturesPath, IList<string> p_CdnCultureFileNames,
      string p_CurrentCultureName);

    #endregion Methods
  }
}
