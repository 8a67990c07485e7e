/*
 * Contract that computes an int ordering index for one omnibox suggestions provider from a set of
 * rendering references and that provider's unique id.
 */
using System;
using System.Collections.Generic;
using Aldevel.Framework.Renderings;

namespace Aldevel.UI.Mvc.Models.Resolvers
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IOmniboxSuggestionsProviderPropertiesResolver
  {
    int ComputeOmniboxDataRowOrderingIndex(IEnumerable<IRenderingReference> p_Renderings, string p_CurrentOmniboxSuggestionsProviderUniqueId);
  }
}
