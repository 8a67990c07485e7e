/*
 * One custom facet range: start and end as text, a label, and whether the end is inclusive.
 */
namespace Aldevel.UI.Components.ModelProperties.Facets
{
  public class CustomRangeValue
  {
    public string Start { get; set; }

    public string End { get; set; }

    public string Label { get; set; }

    public bool EndInclusive { get; set; }
  }
}
