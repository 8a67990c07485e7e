/*
 * Search interface model contract, fixed to SearchInterfaceProperties in the non-generic form; the
 * covariant generic form adds an initialization file name and a flag for whether one is present.
 */
using Aldevel.UI.Components.ModelProperties.SearchInterfaces;

namespace Aldevel.UI.Components.Models.SearchInterfaces
{
  public interface ISearchInterfaceModel : ISearchInterfaceModel<SearchInterfaceProperties>
  {
  }

  public interface ISearchInterfaceModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : SearchInterfaceProperties, new()
  {
    #region Properties

    string InitializationFileName { get; }

    bool HasInitializationFile { get; }

    #endregion Properties
  }
}
