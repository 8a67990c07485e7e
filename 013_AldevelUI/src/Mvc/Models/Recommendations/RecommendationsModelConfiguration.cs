/*
 * Holds the dependencies for RecommendationsModel's configuration constructor. The base model
 * configuration is passed on to the base class, and the Sitecore helper and the expression builder
 * factory become the model's own helpers.
 */
#pragma warning disable 1591

using Aldevel.UI.Expressions;
using Aldevel.UI.Helpers;

namespace Aldevel.UI.Mvc.Models.Recommendations
{
  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class RecommendationsModelConfiguration
  {
    public BaseModelConfiguration BaseModelConfiguration { get; private set; }
    public ISitecoreHelper SitecoreHelper { get; private set; }
    public IExpressionBuilderFactory ExpressionBuilderFactory { get; private set; }

    /// <summary>
    /// Stores the arguments without null checks; the private setters keep them fixed after
    /// construction.
    /// </summary>
    public RecommendationsModelConfiguration(ISitecoreHelper p_SitecoreHelper, IExpressionBuilderFactory p_ExpressionBuilderFactory, BaseModelConfiguration p_BaseModelConfiguration)
    {
      SitecoreHelper = p_SitecoreHelper;
      ExpressionBuilderFactory = p_ExpressionBuilderFactory;
      this.BaseModelConfiguration = p_BaseModelConfiguration;
    }
  }
}
