/*
 * Search box model contract, fixed to SearchboxProperties in the non-generic form; the generic
 * form adds an initialization file name and a flag for whether one is present.
 */
using Aldevel.UI.Components.ModelProperties.SearchBoxes;

namespace Aldevel.UI.Components.Models.SearchBoxes
{
  public interface ISearchboxModel : ISearchboxModel<SearchboxProperties>
  {
  }

  public interface ISearchboxModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : SearchboxProperties, new()
  {
    #region Properties

    string InitializationFileName { get; }

    bool HasInitializationFile { get; }

    #endregion Properties
  }
}
