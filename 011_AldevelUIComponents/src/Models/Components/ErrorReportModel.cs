/*
 * Error report model whose generic base only fixes the properties type and registers no
 * validators.
 */
using Aldevel.UI.Components.ModelProperties.Components;

namespace Aldevel.UI.Components.Models.Components
{
  public class ErrorReportModel : ErrorReportModel<ErrorReportProperties>, IErrorReportModel { }

  public class ErrorReportModel<TErrorReportProperties> : BaseModelWithProperties<TErrorReportProperties>, IErrorReportModel<TErrorReportProperties> where TErrorReportProperties : ErrorReportProperties, new() { }
 }
