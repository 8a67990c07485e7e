/*
 * Binds the results sorts section to its properties type and adds no members or validators of its
 * own.
 */
using Aldevel.UI.Components.ModelProperties.Sections;

namespace Aldevel.UI.Components.Models.Sections
{
  public class ResultsSortsSectionModel : ResultsSortsSectionModel<ResultsSortsSectionProperties>, IResultsSortsSectionModel
  {
  }

  public class ResultsSortsSectionModel<TResultsSortsSectionProperties> : BaseModelWithProperties<TResultsSortsSectionProperties>, IResultsSortsSectionModel<TResultsSortsSectionProperties>
    where TResultsSortsSectionProperties : ResultsSortsSectionProperties, new()
  {
  }
}
