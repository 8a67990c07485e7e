/*
 * Marks a facet value as included or excluded.
 */
namespace Aldevel.Analytics.Events
{
    public enum FacetSelectionStatus
    {
        Include,
        Exclude
    }
}
