/*
 * Joins the recommendations and search base contracts, which both bring IBaseSortModel, merged by
 * C# into one set of members, and adds query option flags.
 */
using System;
using Sitecore.ContentSearch.SearchTypes;

namespace Aldevel.UI.Mvc.Models.Recommendations
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IRelatedQueryModel : IRecommendationsBaseModel, ISearchBaseModel
  {
    string OptionsToUse { get; }

    bool UseCurrentQuery { get; }

    bool UseCurrentFilters { get; }
  }
}
