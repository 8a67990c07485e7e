/*
 * Describes one facet for analytics: its field, mode, name, sort and per-entry selection states.
 */
using System.Collections.Generic;

namespace Aldevel.Analytics.Events
{
  public class AnalyticsFacet
  {
    public string FieldName { get; set; }
    public FacetMode Mode { get; set; }
    public string Name { get; set; }
    public string Sort { get; set; }
    public IEnumerable<AnalyticsFacetSelection> Selections { get; set; }
  }
}
