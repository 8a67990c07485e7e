/*
 * Joins typed properties, raw properties and the base component model for the error report, with
 * ErrorReportProperties as the closed type.
 */
using Aldevel.UI.Components.ModelProperties.Components;

namespace Aldevel.UI.Components.Models.Components
{
  public interface IErrorReportModel : IErrorReportModel<ErrorReportProperties>
  {
  }

  public interface IErrorReportModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : ErrorReportProperties, new()
  {
  }
}
