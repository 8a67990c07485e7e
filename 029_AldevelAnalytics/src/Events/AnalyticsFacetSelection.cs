/*
 * Pairs one facet entry's name with its selection status.
 */
namespace Aldevel.Analytics.Events
{
  public class AnalyticsFacetSelection
  {
    public string EntryName { get; set; }
    public FacetSelectionStatus Status { get; set; }
  }
}
