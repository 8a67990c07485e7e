/*
 * Configuration for the distance range model: it forwards all shared services to
 * FacetModelConfiguration and adds the writer that produces the range model's initialization
 * options. The base receives its own new FacetModelOptionsWriter, so two writers coexist: the base
 * one and the range-specific one passed in.
 */
#region

using System;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Licensing;
using Aldevel.UI.Helpers;
using Aldevel.Framework.Renderings;

#endregion

namespace Aldevel.UI.Mvc.Models
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class DistanceFacetRangeModelConfiguration : FacetModelConfiguration
    {
        public IJavaScriptWriter<IDistanceFacetRangeModel> InitializationOptionsWriter { get; private set; }

        #region Constructors

        /// <summary>
        /// Takes thirteen arguments; all except p_InitializationOptionsWriter go to the base
        /// unchanged.
        /// </summary>
        public DistanceFacetRangeModelConfiguration(IRendering p_Rendering,
            IFieldHelper p_FieldHelper,
            IParametersHelper p_ParametersHelper,
            ILocalizedStringFetcher p_LocalizedStringFetcher,
            ILicenseManager p_LicenseManager,
            IAnalyticsModel p_AnalyticsModel,
            ISitecoreContext p_SitecoreContext,
            IRulesHelper p_RulesHelper,
            IUrlUtilities p_UrlUtilities,
            IJavaScriptWriter<IDistanceFacetRangeModel> p_InitializationOptionsWriter,
            IAldevelIndexConfigurationFactory p_ConfigurationFactory,
            IAldevelIndexFetcher p_AldevelIndexFetcher,
            IFieldsHandlerUtilityFactory p_FieldsHandlerUtilityFactory)
            : base(p_Rendering, p_FieldHelper, p_ParametersHelper, p_LocalizedStringFetcher, p_LicenseManager, p_AnalyticsModel, p_SitecoreContext, p_RulesHelper, p_UrlUtilities, new FacetModelOptionsWriter(), p_ConfigurationFactory, p_AldevelIndexFetcher, p_FieldsHandlerUtilityFactory)
        {
            // This check runs only after the base constructor has completed.
            // DistanceFacetRangeModel requires this writer to be non-null.
            Precondition.NotNull(p_InitializationOptionsWriter, () => p_InitializationOptionsWriter);
            InitializationOptionsWriter = p_InitializationOptionsWriter;
        }

        #endregion
    }
}
