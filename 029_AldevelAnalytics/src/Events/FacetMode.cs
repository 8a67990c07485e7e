/*
 * Two ways facet values can combine, Or and And.
 */
namespace Aldevel.Analytics.Events
{
    public enum FacetMode
    {
        Or,
        And
    }
}
