/*
 * Contract for adding entries to a raw properties dictionary based on a raw parameters dictionary.
 */
using System.Collections.Generic;

namespace Aldevel.UI.Components.ModelProperties
{
  public interface IRawPropertiesAugmenter
  {
    #region Methods

    void AugmentFromRawParameters(IDictionary<string, string> p_RawParameters,
      IDictionary<string, string> p_RawProperties);

    #endregion Methods
  }
}
