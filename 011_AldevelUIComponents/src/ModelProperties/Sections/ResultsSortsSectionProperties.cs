/*
 * Holds a single flag that switches on the sort dropdown for a results sorts section.
 */
namespace Aldevel.UI.Components.ModelProperties.Sections
{
    using Aldevel.UI.Components.Models;
    using Aldevel.UI.Components.SitecoreProperties;
    using Aldevel.UI.Components.SearchUiProperties;

    public class ResultsSortsSectionProperties : IModelProperties, IResultsSortsSectionProperties
    {
        /// <summary>
        /// A plain bool with no unset state, so it stays false unless a value is assigned.
        /// </summary>
        [SitecoreProperty("EnableSortDropdown")]
        [SearchUiProperty]
        public bool EnableSortDropdown { get; set; }
    }
}
