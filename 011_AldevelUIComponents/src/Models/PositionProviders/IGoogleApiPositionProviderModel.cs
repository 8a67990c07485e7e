/*
 * The Google API position provider model is typed by GoogleApiPositionProviderProperties or a
 * subclass and combines typed and raw properties with the base component model.
 */
using Aldevel.UI.Components.ModelProperties.PositionProviders;

namespace Aldevel.UI.Components.Models.PositionProviders
{
  public interface IGoogleApiPositionProviderModel : IGoogleApiPositionProviderModel<GoogleApiPositionProviderProperties>
  {
  }

  public interface IGoogleApiPositionProviderModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : GoogleApiPositionProviderProperties, new()
  {
  }
}
