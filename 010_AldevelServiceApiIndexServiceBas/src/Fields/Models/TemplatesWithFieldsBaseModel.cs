/*
 * Wraps the templates, each with its fields, returned by the API.
 */
using System.Collections.Generic;

namespace Aldevel.Service.Api.IndexServiceBase.Fields.Models
{
  internal class TemplatesWithFieldsBaseModel
  {
    internal IEnumerable<TemplateWithFieldsBaseModel> Templates { get; set; }
  }
}
