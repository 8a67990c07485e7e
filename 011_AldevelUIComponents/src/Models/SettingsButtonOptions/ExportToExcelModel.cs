/*
 * Model for the export-to-Excel settings option; beyond base initialization it only registers data
 * source validation.
 */
using Aldevel.UI.Components.ModelProperties.SettingsButtonOptions;
using Aldevel.UI.Components.ModelValidators;
using Aldevel.UI.Components.Serialization;
using Aldevel.UI.Components.RenderingContext;
using Aldevel.UI.Components.SearchUiProperties;

namespace Aldevel.UI.Components.Models.SettingsButtonOptions
{
  public class ExportToExcelModel : ExportToExcelModel<ExportToExcelProperties>, IExportToExcelModel
  {

  }

  public class ExportToExcelModel<TExportToExcelProperties> : BaseModelWithProperties<TExportToExcelProperties>, IExportToExcelModel<TExportToExcelProperties>
    where TExportToExcelProperties : ExportToExcelProperties, new()
  {
    protected override void OnPropertiesInitialized()
    {
      // Registered only after a successful property read.
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
