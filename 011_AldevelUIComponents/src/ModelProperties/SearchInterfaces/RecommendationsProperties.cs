/*
 * Holds the settings of a recommendations component. Each property is read from the Sitecore field
 * named in its SitecoreProperty attribute, and the SearchUiProperty marker flags it for the search
 * UI. Nullable value types let an unset field stay null instead of taking a default.
 * RelatedQueryProperties derives from this class and inherits every setting.
 */
namespace Aldevel.UI.Components.ModelProperties.SearchInterfaces
{
    using Aldevel.UI.Components.Models;
    using Aldevel.UI.Components.SitecoreProperties;
    using Aldevel.UI.Components.SitecoreProperties.PropertyConverters;
    using Aldevel.UI.Components.SitecoreProperties.PropertyModifier;
    using Aldevel.UI.Components.SearchUiProperties;

    /// <inheritdoc />
    public class RecommendationsProperties : IModelProperties
    {
        [SitecoreProperty("ResultsPerPage")]
        [SearchUiProperty]
        public int? ResultsPerPage { get; set; }

        /// <summary>
        /// The value read from Sitecore passes through FalseWhenInExperienceEditorModifier before
        /// it is stored.
        /// </summary>
        [SitecoreProperty("HideIfNoResults", PropertyModifier = typeof(FalseWhenInExperienceEditorModifier))]
        [SearchUiProperty]
        public bool? HideIfNoResults { get; set; }

        /// <summary>
        /// Carries the prebind name "currentMaximumAge" with AddPrebindWhenEmpty set, the same
        /// pairing SearchInterfaceProperties uses for its MaximumAge.
        /// </summary>
        [SitecoreProperty("MaximumAge")]
        [SearchUiProperty(Prebind = "currentMaximumAge", AddPrebindWhenEmpty = true)]
        public int? MaximumAge { get; set; }

        /// <summary>
        /// Pipeline is the only property here whose value passes through
        /// DisableIfRecommendationsNotInLicenseModifier.
        /// </summary>
        [SitecoreProperty("Pipeline", PropertyModifier = typeof(DisableIfRecommendationsNotInLicenseModifier))]
        [SearchUiProperty]
        public string Pipeline { get; set; }

        [SitecoreProperty("Title")]
        [SearchUiProperty]
        public string Title { get; set; }

        /// <summary>
        /// Read through MainSearchInterfaceIdPropertyConverter, the converter
        /// ExternalComponentsSectionProperties uses for its bound interface, and prebound with
        /// "mainSearchInterfaceSelector".
        /// </summary>
        [SitecoreProperty("MainSearchInterface", PropertyConverter = typeof(MainSearchInterfaceIdPropertyConverter))]
        [SearchUiProperty(Prebind = "mainSearchInterfaceSelector")]
        public string MainSearchInterface { get; set; }
    }
}
