/*
 * Describes an external field by name and type, together with the indexes it appears in.
 */
using System.Collections.Generic;

namespace Aldevel.Service.Api.IndexServiceBase.Fields.Models
{
  internal class ExternalFieldBaseModel
  {
    internal string Name { get; set; }
    internal string Type { get; set; }
    internal IEnumerable<string> Indexes { get; set; }
  }
}
