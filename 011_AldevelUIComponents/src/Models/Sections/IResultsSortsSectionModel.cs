/*
 * In the results sorts section model, typed properties come from T, which is constrained to
 * ResultsSortsSectionProperties with a parameterless constructor.
 */
using Aldevel.UI.Components.ModelProperties.Sections;

namespace Aldevel.UI.Components.Models.Sections
{
  public interface IResultsSortsSectionModel : IResultsSortsSectionModel<ResultsSortsSectionProperties>
  {
  }

  public interface IResultsSortsSectionModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : ResultsSortsSectionProperties, new()
  {
  }
}
