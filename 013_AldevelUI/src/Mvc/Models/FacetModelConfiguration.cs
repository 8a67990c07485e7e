using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Renderings;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Licensing;
using Aldevel.UI.Helpers;
using System;

namespace Aldevel.UI.Mvc.Models
{
    /// <summary>
    /// Allows you to inject dependencies in FacetModel.
    /// </summary>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class FacetModelConfiguration : BaseModelConfiguration
    {
        /// <summary>
        /// Gets the URL utility class.
        /// </summary>
        public IUrlUtilities UrlUtilities { get; private set; }

        /// <summary>
        /// Gets the interface that turns the Xml contained
        /// in the InitializationOptionsWriter field
        /// into a string.
        /// </summary>
        public IJavaScriptWriter<IFacetModel> InitializationOptionsWriterBase { get; private set; }

        /// <summary>
        /// Initializes an instance of <see cref="FacetModelConfiguration"/>.
        /// </summary>
        /// <param name="p_Rendering">
        /// Rendering object for current component.
        /// </param>
        /// <param name="p_FieldHelper">
        /// Helper class for field values.
        /// </param>
        /// <param name="p_ParametersHelper">
        /// Helper class for parameters.
        /// </param>
        /// <param name="p_LocalizedStringFetcher">
        /// A fetcher to retrieve localized message labels.
        /// </param>
        /// <param name="p_LicenseManager">
        /// A manager to check license and request new one if needed.
        /// </param>
        /// <param name="p_AnalyticsModel">
        /// An analytics model.
        /// </param>
        /// <param name="p_SitecoreContext">The Sitecore context. Cannot be <c>null</c>.</param>
        /// <param name="p_RulesHelper">
        /// Helper class for fields' rules.
        /// </param>
        /// <param name="p_UrlUtilities">
        /// The URL Utilities caller.
        /// </param>
        /// <param name="p_InitializationOptionsWriter">
        /// Writer that turns the serialized JSON initialization
        /// options into a string.
        /// </param>
        /// <param name="p_ConfigurationFactory">
        /// Configuration factory used to get the Aldevel indexes configuration.
        /// </param>
        /// <param name="p_AldevelIndexFetcher">The Aldevel index fetcher.</param>
        /// <param name="p_FieldsHandlerUtilityFactory">
        ///   The fields handler utility factory.
        /// </param>
        public FacetModelConfiguration(IRendering p_Rendering,
          IFieldHelper p_FieldHelper,
          IParametersHelper p_ParametersHelper,
          ILocalizedStringFetcher p_LocalizedStringFetcher,
          ILicenseManager p_LicenseManager,
          IAnalyticsModel p_AnalyticsModel,
          ISitecoreContext p_SitecoreContext,
          IRulesHelper p_RulesHelper,
          IUrlUtilities p_UrlUtilities,
          IJavaScriptWriter<IFacetModel> p_InitializationOptionsWriter,
          IAldevelIndexConfigurationFactory p_ConfigurationFactory,
          IAldevelIndexFetcher p_AldevelIndexFetcher,
          IFieldsHandlerUtilityFactory p_FieldsHandlerUtilityFactory)
          : base(p_Rendering,
              p_FieldHelper,
              p_ParametersHelper,
              p_LocalizedStringFetcher,
              p_LicenseManager,
              p_AnalyticsModel,
              p_SitecoreContext,
              p_RulesHelper,
              p_ConfigurationFactory,
              p_AldevelIndexFetcher,
              p_FieldsHandlerUtilityFactory)
        {
            // Both dependencies are checked before either is assigned, so a partly built
            // configuration is never returned.
            Precondition.NotNull(p_UrlUtilities, () => p_UrlUtilities);
            Precondition.NotNull(p_InitializationOptionsWriter, () => p_InitializationOptionsWriter);

            UrlUtilities = p_UrlUtilities;
            // The writer is typed on IFacetModel. FacetSliderModel keeps its own IFacetSliderModel
            // writer in a separate property.
            InitializationOptionsWriterBase = p_InitializationOptionsWriter;
        }
    }
}
