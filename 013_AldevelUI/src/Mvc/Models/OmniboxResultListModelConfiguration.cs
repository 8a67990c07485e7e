using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Renderings;
using Aldevel.Framework.Templates;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Licensing;
using Aldevel.UI.Expressions;
using Aldevel.UI.Helpers;
using Aldevel.UI.Mvc.Models.Resolvers;
using System;

namespace Aldevel.UI.Mvc.Models
{
    /// <summary>
    /// Allows you to inject dependencies in OmniboxResultListModel.
    /// </summary>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class OmniboxResultListModelConfiguration : BaseModelConfiguration
    {
        /// <summary>
        /// Gets the <see cref="IOmniboxSuggestionsProviderPropertiesResolver"/>" for the model.
        /// /!\ This property is never used: out of context for Common components, use OmniboxSuggestionsProviderProperties.CurrentFromDb /!\
        /// </summary>
        [Obsolete("This property is no longer used and will be removed in a later release.")]
        public IOmniboxSuggestionsProviderPropertiesResolver OmniboxSuggestionsProviderPropertiesResolver
        {
            get
            {
                // A new resolver is built on each read, bound to the current SitecoreContext;
                // nothing is cached.
                return new OmniboxSuggestionsProviderPropertiesResolver(new RenderingInheritanceResolver(SitecoreContext, new TemplateManagerWrapper()));
            }
        }

        /// <summary>
        /// Allows to retrieve specific info from Sitecore entry points.
        /// </summary>
        public ISitecoreHelper SitecoreHelper { get; private set; }

        /// <summary>
        /// Creates an expression builder for a query based on a query pipeline.
        /// </summary>
        public IExpressionBuilderFactory ExpressionBuilderFactory { get; private set; }

        /// <summary>
        /// Use the other constructor instead.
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
        /// <param name="p_SitecoreHelper">
        ///  Helper class for resolving Sitecore entry points.
        /// </param>
        /// <param name="p_OmniboxSuggestionsProviderPropertiesResolver">
        /// Resolves the n query-pipeline related properties from either the current rendering, its data-source item or its fallback item.
        /// </param>
        /// <param name="p_ConfigurationFactory">
        /// The configuration factory.
        /// </param>
        /// <param name="p_AldevelIndexFetcher">The Aldevel index fetcher.</param>
        /// <param name="p_ExpressionBuilderFactory">
        /// The expression builder factory.
        /// </param>
        /// <param name="p_FieldsHandlerUtilityFactory">
        ///   The fields handler utility factory.
        /// </param>
        [Obsolete("Use the other constructor instead.")]
        public OmniboxResultListModelConfiguration(IRendering p_Rendering,
          IFieldHelper p_FieldHelper,
          IParametersHelper p_ParametersHelper,
          ILocalizedStringFetcher p_LocalizedStringFetcher,
          ILicenseManager p_LicenseManager,
          IAnalyticsModel p_AnalyticsModel,
          ISitecoreContext p_SitecoreContext,
          IRulesHelper p_RulesHelper,
          ISitecoreHelper p_SitecoreHelper,
          IOmniboxSuggestionsProviderPropertiesResolver p_OmniboxSuggestionsProviderPropertiesResolver,
          IAldevelIndexConfigurationFactory p_ConfigurationFactory,
          IAldevelIndexFetcher p_AldevelIndexFetcher,
          IExpressionBuilderFactory p_ExpressionBuilderFactory,
          IFieldsHandlerUtilityFactory p_FieldsHandlerUtilityFactory)
          : this(p_Rendering,
               p_FieldHelper,
               p_ParametersHelper,
               p_LocalizedStringFetcher,
               p_LicenseManager,
               p_AnalyticsModel,
               p_SitecoreContext,
               p_RulesHelper,
               p_SitecoreHelper,
               p_ConfigurationFactory,
               p_AldevelIndexFetcher,
               p_ExpressionBuilderFactory,
               p_FieldsHandlerUtilityFactory)
        {        
        }

        /// <summary>
        /// Initializes an instance of <see cref="OmniboxResultListModelConfiguration"/>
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
        /// <param name="p_SitecoreHelper">
        /// Helper class for resolving Sitecore entry points.
        /// </param>
        /// <param name="p_ConfigurationFactory">
        /// The configuration factory.
        /// </param>
        /// <param name="p_AldevelIndexFetcher">The Aldevel index fetcher.</param>
        /// <param name="p_ExpressionBuilderFactory">
        /// The expression builder factory.
        /// </param>
        /// <param name="p_FieldsHandlerUtilityFactory">
        ///   The fields handler utility factory.
        /// </param>
        public OmniboxResultListModelConfiguration(IRendering p_Rendering,
          IFieldHelper p_FieldHelper,
          IParametersHelper p_ParametersHelper,
          ILocalizedStringFetcher p_LocalizedStringFetcher,
          ILicenseManager p_LicenseManager,
          IAnalyticsModel p_AnalyticsModel,
          ISitecoreContext p_SitecoreContext,
          IRulesHelper p_RulesHelper,
          ISitecoreHelper p_SitecoreHelper,
          IAldevelIndexConfigurationFactory p_ConfigurationFactory,
          IAldevelIndexFetcher p_AldevelIndexFetcher,
          IExpressionBuilderFactory p_ExpressionBuilderFactory,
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
            // Only these two dependencies are checked here; the shared ones are checked by the
            // base configuration.
            Precondition.NotNull(p_SitecoreHelper, () => p_SitecoreHelper);
            Precondition.NotNull(p_ExpressionBuilderFactory, () => p_ExpressionBuilderFactory);

            // The obsolete constructor forwards here and drops its resolver argument, so both
            // paths end up in the same state.
            SitecoreHelper = p_SitecoreHelper;
            ExpressionBuilderFactory = p_ExpressionBuilderFactory;
        }
    }
}
