/*
 * The did-you-mean model combines typed properties, raw properties and the base rendering model,
 * typed by a DidYouMeanProperties subtype.
 */
using Aldevel.UI.Components.ModelProperties.Components;

namespace Aldevel.UI.Components.Models.Components
{
  public interface IDidYouMeanModel : IDidYouMeanModel<DidYouMeanProperties>
  {
  }

  public interface IDidYouMeanModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : DidYouMeanProperties, new()
  {
  }
}
