/*
 * Facet action kinds that FacetEvent derives from a page event, with Unknown for unlisted events.
 */
namespace Aldevel.Analytics.Events
{
    public enum SelectionState
    {
        Exclude,
        Select,
        UnExclude,
        Unknown,
        UnSelect
    }
}
