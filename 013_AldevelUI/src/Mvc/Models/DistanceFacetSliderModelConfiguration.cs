/*
 * Holds the dependencies for a distance facet slider model. All shared services go to the base
 * facet configuration together with a new FacetModelOptionsWriter. A second writer, typed to
 * IDistanceFacetSliderModel, is kept here. So two option writers exist side by side: the generic
 * facet one in the base, and the distance-slider one exposed through InitializationOptionsWriter.
 * The constructor rejects a null slider writer before storing it, so the property is never null
 * after construction.
 */
using System;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Log;
using Aldevel.Framework.Renderings;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Licensing;
using Aldevel.UI.Helpers;

namespace Aldevel.UI.Mvc.Models
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class DistanceFacetSliderModelConfiguration : FacetModelConfiguration
    {
        /// <summary>
        /// A Json writer that will output the initialization options that will be injected on the client side.
        /// </summary>
        public IJavaScriptWriter<IDistanceFacetSliderModel> InitializationOptionsWriter { get; private set; }


        /// <summary>
        /// The base gets its own FacetModelOptionsWriter rather than p_InitializationOptionsWriter.
        /// The injected writer is therefore used only through InitializationOptionsWriter, and the
        /// base writer cannot be replaced by injection.
        /// </summary>
        public DistanceFacetSliderModelConfiguration(IRendering            p_Rendering, 
                                             IFieldHelper           p_FieldHelper,
                                             IParametersHelper      p_ParametersHelper, 
                                             ILocalizedStringFetcher p_LocalizedStringFetcher, 
                                             ILicenseManager        p_LicenseManager, 
                                             IAnalyticsModel        p_AnalyticsModel,
                                             ISitecoreContext       p_SitecoreContext, 
                                             IRulesHelper           p_RulesHelper,
                                             IUrlUtilities p_UrlUtilities,
                                             IJavaScriptWriter<IDistanceFacetSliderModel> p_InitializationOptionsWriter,
                                             IAldevelIndexConfigurationFactory p_ConfigurationFactory,
                                             IAldevelIndexFetcher p_AldevelIndexFetcher,
                                             IFieldsHandlerUtilityFactory p_FieldsHandlerUtilityFactory

            )
            : base(p_Rendering, p_FieldHelper, p_ParametersHelper, p_LocalizedStringFetcher, p_LicenseManager, p_AnalyticsModel, p_SitecoreContext, p_RulesHelper, p_UrlUtilities, new FacetModelOptionsWriter(), p_ConfigurationFactory, p_AldevelIndexFetcher, p_FieldsHandlerUtilityFactory)
        {
            // The check runs after the base constructor, so a null writer fails construction only
            // once the base has accepted the other dependencies.
            Precondition.NotNull(p_InitializationOptionsWriter, () => p_InitializationOptionsWriter);

            InitializationOptionsWriter = p_InitializationOptionsWriter;
        }

    }
}
