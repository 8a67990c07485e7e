/*
 * Adds a recommendation count, a filter expression and a REST URI to the recommendations base
 * contract.
 */
using System;

namespace Aldevel.UI.Mvc.Models.Recommendations
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IRecommendationsModel : IRecommendationsBaseModel
  {
    int NumberOfRecommendations { get; }

    string FilterExpression { get; }

    string RestUri { get; }
  }
}
