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
    /// The FieldsResourcesModelConfiguration class.
    /// </summary>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class FieldsResourcesModelConfiguration : BaseModelConfiguration
    {
        #region Properties

        /// <summary>
        /// The Json serializer
        /// </summary>
        public ISerializer JsonSerializer { get; private set; }
        
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes an instance of <see cref="FieldsResourcesModelConfiguration"/>
        /// </summary>
        /// <param name="p_Rendering">
        ///   Rendering object for current component.
        /// </param>
        /// <param name="p_FieldHelper">
        ///   Helper class for field values.
        /// </param>
        /// <param name="p_ParametersHelper">
        ///   Helper class for parameters.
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
        ///   Helper class for fields' rules.
        /// </param>
        /// <param name="p_ConfigurationFactory">
        /// Configuration factory used to get the Aldevel indexes configuration.
        /// </param>
        /// <param name="p_AldevelIndexFetcher">The Aldevel index fetcher.</param>
        /// <param name="p_JsonSerializer">
        ///   Serializer to create the Json output.
        /// </param>
        /// <param name="p_FieldsHandlerUtilityFactory">
        ///   The fields handler utility factory.
        /// </param>
        public FieldsResourcesModelConfiguration(IRendering p_Rendering,
          IFieldHelper p_FieldHelper,
          IParametersHelper p_ParametersHelper,
          ILocalizedStringFetcher p_LocalizedStringFetcher,
          ILicenseManager p_LicenseManager,
          IAnalyticsModel p_AnalyticsModel,
          ISitecoreContext p_SitecoreContext,
          IRulesHelper p_RulesHelper,
          IAldevelIndexConfigurationFactory p_ConfigurationFactory,
          IAldevelIndexFetcher p_AldevelIndexFetcher,
          ISerializer p_JsonSerializer,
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
            // The serializer is required here so that FieldsResourcesModel can rely on it after
            // its own NotNull check.
            Precondition.NotNull(p_JsonSerializer, () => p_JsonSerializer);

            JsonSerializer = p_JsonSerializer;
        }

        #endregion
    }
}
