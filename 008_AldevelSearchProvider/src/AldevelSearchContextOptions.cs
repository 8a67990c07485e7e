using System.Collections.Generic;

namespace Aldevel.SearchProvider
{
  /// <summary>
  /// Encapsulates the different options that can be used for executing a query against Aldevel.
  /// </summary>
  public class AldevelSearchContextOptions
  {
    /// <summary>
    /// Gets or sets the raw expression that will be used. If this raw expression contains characters that
    /// contradicts or opposes the current query rules, the resulting query might produce errors (i.e.
    /// Invalid expression). You should use this with caution.
    /// </summary>
    public string RawQueryExpression { get; set; }

    /// <summary>
    /// Gets or sets additional boosting rules that will be used for scoring item during the resulting query.
    /// If these booling rules contains characters that contradicts or opposes the current boosting rules,
    /// the resulting query might produce errors (i.e. Invalid expression). You should use this with caution.
    /// </summary>
    public string AdditionalBoostingRules { get; set; }

    /// <summary>
    /// Gets or sets whether or not the query is allowed from within a QuickView or purely for display.
    /// </summary>
    public bool AllowQueryFromQuickView { get; set; }

    /// <summary>
    /// Gets or sets the list of external sources.
    /// </summary>
    public IEnumerable<string> ExternalSources { get; set; }
    /// <summary>
    /// Gets or sets the list of external collections.
    /// </summary>
    public IEnumerable<string> ExternalCollections { get; set; }
  }
}
