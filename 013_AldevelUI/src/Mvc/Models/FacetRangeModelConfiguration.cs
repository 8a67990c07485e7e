using System;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Renderings;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Licensing;
using Aldevel.UI.Helpers;

namespace Aldevel.UI.Mvc.Models
{
    /// <summary>
    /// Configuration for range facets. The base is given a new generic FacetModelOptionsWriter,
    /// while the range-specific writer passed in is exposed as InitializationOptionsWriter.
    /// </summary>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class FacetRangeModelConfiguration : FacetModelConfiguration
    {
        /// <summary>
        /// A Json writer that will output the initialization options that will be injected on the client side.
        /// </summary>
        public IJavaScriptWriter<IFacetRangeModel> InitializationOptionsWriter { get; private set; }

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="p_Rendering">Rendering which should be supplied by the MVC runtime/</param>
        /// <param name="p_FieldHelper">The field helper to inject on the model.</param>
        /// <param name="p_ParametersHelper">The parameters helper to inject on the model.</param>
        /// <param name="p_LocalizedStringFetcher">The localized string fetcher to inject on the model.</param>
        /// <param name="p_LicenseManager">An instance of a license manager, to perform licensing checks.</param>
        /// <param name="p_AnalyticsModel">An instance of an analytics model</param>
        public FacetRangeModelConfiguration(IRendering            p_Rendering, 
                                            IFieldHelper           p_FieldHelper,
                                            IParametersHelper      p_ParametersHelper, 
                                            ILocalizedStringFetcher p_LocalizedStringFetcher, 
                                            ILicenseManager        p_LicenseManager, 
                                            IAnalyticsModel        p_AnalyticsModel,
                                            ISitecoreContext       p_SitecoreContext,
                                            IRulesHelper           p_RulesHelper,
                                            IUrlUtilities          p_UrlUtilities,
                                            IJavaScriptWriter<IFacetRangeModel> p_InitializationOptionsWriter,
                                            IAldevelIndexConfigurationFactory p_ConfigurationFactory,
                                            IAldevelIndexFetcher p_AldevelIndexFetcher,
                                            IFieldsHandlerUtilityFactory p_FieldsHandlerUtilityFactory

            )
            : base(p_Rendering, p_FieldHelper, p_ParametersHelper, p_LocalizedStringFetcher, p_LicenseManager, p_AnalyticsModel, p_SitecoreContext, p_RulesHelper, p_UrlUtilities, new FacetModelOptionsWriter(), p_ConfigurationFactory, p_AldevelIndexFetcher, p_FieldsHandlerUtilityFactory)
        {
            // A null writer is rejected, so InitializationOptionsWriter is always set.
            Precondition.NotNull(p_InitializationOptionsWriter, () => p_InitializationOptionsWriter);

            InitializationOptionsWriter = p_InitializationOptionsWriter;
        }

    }
}
