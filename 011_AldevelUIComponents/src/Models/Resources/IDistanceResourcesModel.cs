/*
 * In the distance resources model, the generic interface carries properties of type T, and the
 * plain one fixes T to DistanceResourcesProperties.
 */
using Aldevel.UI.Components.ModelProperties.Resources;

namespace Aldevel.UI.Components.Models.Resources
{
  public interface IDistanceResourcesModel : IDistanceResourcesModel<DistanceResourcesProperties>
  {
  }

  public interface IDistanceResourcesModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : DistanceResourcesProperties, new()
  {
  }
}
