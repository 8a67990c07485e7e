/*
 * Wraps the search model configuration that RelatedQueryModel hands to its SearchModel base
 * constructor, and rejects null when it is constructed.
 */
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Mvc.Models.Recommendations
{
    /// <summary>
    ///   Configuration of the related query model.
    /// </summary>
  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class RelatedQueryModelConfiguration
  {
    /// <summary>
    /// The private setter keeps the checked configuration from being replaced afterwards.
    /// </summary>
    public SearchModelConfiguration SearchModelConfiguration { get; private set; }

    public RelatedQueryModelConfiguration(SearchModelConfiguration p_SearchModelConfiguration)
    {
      Precondition.NotNull(p_SearchModelConfiguration, () => p_SearchModelConfiguration);
      this.SearchModelConfiguration = p_SearchModelConfiguration;
    }
  }
}
