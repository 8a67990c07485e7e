/*
 * Input for document options, where BodyIndexing takes one of the two strings exposed by BodyRich
 * and BodyNone.
 */
using Aldevel.Service.Api.Framework.Swagger.ModelFilters;

namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// The model used to configure document options.
  /// </summary>
  public class DocumentOptionsModel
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
    /// These listed values must stay equal to BodyRich and BodyNone.
    /// </summary>
    [PossibleValuesSwagger("Rich")]
    [PossibleValuesSwagger("None")]
    public string BodyIndexing { get; set; }

    public bool? IndexPermissions { get; set; }
  }
}
