/*
 * Provides two Export to Excel model interfaces: a covariant generic one over
 * ExportToExcelProperties subtypes, and a non-generic one fixed to that type.
 */
using Aldevel.UI.Components.ModelProperties.SettingsButtonOptions;

namespace Aldevel.UI.Components.Models.SettingsButtonOptions
{
  public interface IExportToExcelModel : IExportToExcelModel<ExportToExcelProperties>
  {
  }

  public interface IExportToExcelModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : ExportToExcelProperties, new()
  {
  }
}
