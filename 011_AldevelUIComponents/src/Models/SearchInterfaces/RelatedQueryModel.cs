/*
 * Reuses RecommendationsModel unchanged, only narrowing its properties type to
 * RelatedQueryProperties.
 */
using Aldevel.UI.Components.ModelProperties.SearchInterfaces;

namespace Aldevel.UI.Components.Models.SearchInterfaces
{
  public class RelatedQueryModel : RelatedQueryModel<RelatedQueryProperties>, IRelatedQueryModel
  {
  }

  public class RelatedQueryModel<TRelatedQueryProperties> : RecommendationsModel<TRelatedQueryProperties>, IRelatedQueryModel<TRelatedQueryProperties>
    where TRelatedQueryProperties : RelatedQueryProperties, new()
  {
  }
}
