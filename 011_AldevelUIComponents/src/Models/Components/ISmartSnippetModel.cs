/*
 * The smart snippet model adds nothing of its own; it only combines the three model interfaces,
 * typed by SmartSnippetProperties.
 */
using Aldevel.UI.Components.ModelProperties.Components;

namespace Aldevel.UI.Components.Models.Components
{
  public interface ISmartSnippetModel : ISmartSnippetModel<SmartSnippetProperties>
  {
  }

  public interface ISmartSnippetModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : SmartSnippetProperties, new()
  {
  }
}
