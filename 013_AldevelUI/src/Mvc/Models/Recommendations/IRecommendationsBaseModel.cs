/*
 * Shared read contract for recommendation renderings on the base and sort model contracts, holding
 * an item id, title, pipeline name and two display flags.
 */
using System;
using Aldevel.UI.Helpers;

namespace Aldevel.UI.Mvc.Models.Recommendations
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IRecommendationsBaseModel : IBaseModel, IBaseSortModel
  {
    string SitecoreItemId { get; }

    string Title { get; }

    bool HideIfNoResults { get; }

    bool BindToSearchInterface { get; }

    string RecommendationsPipeline { get; }
  }
}
