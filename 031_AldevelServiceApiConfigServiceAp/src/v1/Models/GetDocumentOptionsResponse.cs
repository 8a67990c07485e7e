/*
 * Output counterpart of DocumentOptionsModel, with the same fields and constants but setters
 * limited to this assembly.
 */
using Aldevel.Service.Api.Framework.Swagger.ModelFilters;

namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// GetDocumentOptions output model.
  /// </summary>
  public class GetDocumentOptionsResponse
  {
    public static string BodyNone
    {
      get { return "None"; }
    }

    public static string BodyRich
    {
      get { return "Rich"; }
    }

    /// <summary>
    /// Keep these listed values equal to BodyRich, BodyNone and the input model's list.
    /// </summary>
    [PossibleValuesSwagger("Rich")]
    [PossibleValuesSwagger("None")]
    public string BodyIndexing { get; internal set; }

    public bool? IndexPermissions { get; internal set; }
  }
}
