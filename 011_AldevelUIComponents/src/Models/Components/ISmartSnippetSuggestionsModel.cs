/*
 * The smart snippet suggestions model combines typed and raw properties with the base rendering
 * model, and the plain form fixes T to SmartSnippetSuggestionsProperties.
 */
using Aldevel.UI.Components.ModelProperties.Components;

namespace Aldevel.UI.Components.Models.Components
{
  public interface ISmartSnippetSuggestionsModel : ISmartSnippetSuggestionsModel<SmartSnippetSuggestionsProperties>
  {
  }

  public interface ISmartSnippetSuggestionsModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : SmartSnippetSuggestionsProperties, new()
  {
  }
}
