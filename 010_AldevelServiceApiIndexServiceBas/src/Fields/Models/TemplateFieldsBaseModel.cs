using System.Collections.Generic;

namespace Aldevel.Service.Api.IndexServiceBase.Fields.Models
{
  /// <summary>
  /// Base model class for field fetching.
  /// </summary>
  internal class TemplateFieldsBaseModel
  {
    /// <summary>
    /// Wrapper carrying the fields of templates returned by a fetch.
    /// </summary>
    internal IList<TemplateFieldBaseModel> Fields { get; set; }
  }
}
