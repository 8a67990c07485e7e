using System.Collections.Generic;

namespace Aldevel.Service.Api.IndexServiceBase.Fields.Models
{
  /// <summary>
  /// Base model for the WS.
  /// </summary>
  internal class TemplateFieldBaseModel
  {
    /// <summary>
    /// Name is the Sitecore field name and TranslatedName the Aldevel field name when built from a
    /// field configuration.
    /// </summary>
    internal string Name { get; set; }
    internal string TranslatedName { get; set; }
    internal string Type { get; set; }
    internal IEnumerable<string> Indexes { get; set; }
    internal TemplateFieldOptionsBaseModel Options { get; set; }

    /// <summary>
    /// Included and Mandatory are set by the caller, not read from the field configuration.
    /// </summary>
    internal bool Included { get; set; }
    internal bool Mandatory { get; set; }
  }
}
