/*
 * Document options model: a body indexing mode, whose accepted names are "None" and "Rich", plus
 * an optional permissions flag.
 */
using System.Collections.Generic;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.DocumentOptions
{
  internal class DocumentOptionsConfigurationValues
  {
    public const string BODY_NONE = "None";
    public const string BODY_RICH = "Rich";
    public static readonly IEnumerable<string> BodyIndexingValues = new[] { BODY_NONE, BODY_RICH };

    public string BodyIndexing { get; set; }

    /// <summary>
    /// Null means the flag is unset, and the security handler then leaves the file alone.
    /// </summary>
    public bool? IndexPermissions { get; set; }
  }
}
