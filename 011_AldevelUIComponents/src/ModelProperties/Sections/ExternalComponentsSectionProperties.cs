/*
 * Holds the Sitecore setting that binds external components to a search interface. The bound
 * interface ID is resolved with the same converter RecommendationsProperties uses.
 */
namespace Aldevel.UI.Components.ModelProperties.Sections
{
    using Aldevel.UI.Components.SitecoreProperties;
    using Aldevel.UI.Components.SitecoreProperties.PropertyConverters;
    using Aldevel.UI.Components.SearchUiProperties;

    public class ExternalComponentsSectionProperties : IModelProperties, IExternalComponentsSectionProperties
    {
        [SitecoreProperty("BoundSearchInterface", PropertyConverter = typeof(MainSearchInterfaceIdPropertyConverter))]
        [SearchUiProperty]
        public string SearchInterfaceId { get; set; }
    }
}
