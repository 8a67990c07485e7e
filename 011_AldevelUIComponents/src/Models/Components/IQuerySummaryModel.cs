/*
 * The query summary model takes its typed properties from T, a QuerySummaryProperties subtype that
 * must have a parameterless constructor.
 */
using Aldevel.UI.Components.ModelProperties.Components;

namespace Aldevel.UI.Components.Models.Components
{
  public interface IQuerySummaryModel : IQuerySummaryModel<QuerySummaryProperties>
  {
  }

  public interface IQuerySummaryModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : QuerySummaryProperties, new()
  {
  }
}
