/*
 * Results list model contract, with the non-generic form fixed to ResultsListProperties; the
 * generic form adds a visible text string.
 */
using Aldevel.UI.Components.ModelProperties.ResultsList;

namespace Aldevel.UI.Components.Models.ResultsList
{
  public interface IResultsListModel : IResultsListModel<ResultsListProperties>
  {
  }

  public interface IResultsListModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : ResultsListProperties, new()
  {
    #region Properties

    string VisibleText { get; }

    #endregion Properties
  }
}
