using System.Collections.Generic;

namespace Aldevel.Service.Api.IndexServiceBase.Fields.Models
{
  /// <summary>
  /// Class representing a template and its fields
  /// </summary>
  internal class TemplateWithFieldsBaseModel
  {
    /// <summary>
    /// The template name is used as a key for GroupBy
    /// </summary>
    public string TemplateName { get; set; }
    internal IEnumerable<TemplateFieldBaseModel> Fields { get; set; }
  }
}
