/*
 * Holds a computed field's name, translated name, type strings, implementation type and the
 * indexes it belongs to.
 */
using System.Collections.Generic;

namespace Aldevel.Service.Api.IndexServiceBase.Fields.Models
{
  internal class ComputedFieldBaseModel
  {
    internal string Name { get; set; }
    internal string TranslatedName { get; set; }
    internal string SitecoreType { get; set; }
    internal string AldevelType { get; set; }
    internal string ImplementationType { get; set; }
    internal IEnumerable<string> Indexes { get; set; }
  }
}
