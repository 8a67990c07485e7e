/*
 * Result template model contract, with the non-generic form fixed to ResultTemplateProperties; the
 * generic form adds flags telling whether a source and a script are present.
 */
using Aldevel.UI.Components.ModelProperties.ResultsList;

namespace Aldevel.UI.Components.Models.ResultsList
{
  public interface IResultTemplateModel : IResultTemplateModel<ResultTemplateProperties>
  {
  }

  public interface IResultTemplateModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : ResultTemplateProperties, new()
  {
    #region Properties

    bool HasSource { get; }
    bool HasScript { get; }

    #endregion Properties
  }
}
