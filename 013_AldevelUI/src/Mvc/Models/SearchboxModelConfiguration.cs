/*
 * Extends SearchModelConfiguration with URL utilities and a security disabler factory for the
 * searchbox model. All three constructors chain into the three-argument one. The long constructor
 * assembles BaseModelConfiguration, SearchBaseModelConfiguration and SearchModelConfiguration from
 * loose dependencies. The two-argument constructor supplies a new SecurityDisablerFactory. The
 * three-argument constructor checks and stores both values and passes only the inner
 * SearchBaseModelConfiguration to the base class.
 */
using System;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework;
using Aldevel.SearchProvider.Licensing;
using Aldevel.UI.Analytics;
using Aldevel.UI.Expressions;
using Aldevel.UI.Helpers;
using Aldevel.UI.Mvc.Models.Resolvers;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Security;
using Aldevel.Framework.Sites;
using Aldevel.Framework.Utils;
using Aldevel.Framework.Renderings;

namespace Aldevel.UI.Mvc.Models
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class SearchboxModelConfiguration : SearchModelConfiguration
    {
        /// <summary>
        /// Assigned by the three-argument constructor. The two-argument constructor then assigns
        /// the same value again in its own body.
        /// </summary>
        public IUrlUtilities UrlUtilities { get; private set; }

        /// <summary>
        /// Null only if a chained constructor fails. Every path ends in the check in the
        /// three-argument constructor.
        /// </summary>
        public ISecurityDisablerFactory SecurityDisablerFactory { get; private set; }

        /// <summary>
        /// The ISearchModel writer is converted with "as". If it does not also implement
        /// IJavaScriptWriter&lt;ISearchBaseModel&gt;, the converted value is null, and the
        /// SearchBaseModelConfiguration constructor's check on it fails. The new
        /// SearchModelConfiguration exists only to be unwrapped by the three-argument constructor,
        /// which keeps just its SearchBaseModelConfiguration.
        /// </summary>
        [Obsolete("Use the \"SearchboxModelConfiguration(IUrlUtilities, ISecurityDisablerFactory, SearchModelConfiguration)\" constructor instead.")]
        public SearchboxModelConfiguration(
            IRendering p_Rendering,
            IFieldHelper p_FieldHelper,
            IParametersHelper p_ParametersHelper,
            ILocalizedStringFetcher p_LocalizedStringFetcher,
            IAnalyticsModel p_AnalyticsModel,
            ISitecoreContext p_SitecoreContext,
            ISitecoreHelper p_SitecoreHelper,
            IRulesHelper p_RulesHelper,
            IJavaScriptWriter<ISearchModel> p_InitializationOptionsWriter,
            ITrackerFacade p_Tracker,
            ISiteContextFactory p_SiteContextFactory,
            IExpressionBuilderFactory p_ExpressionBuilderFactory,
            ISearchResultsHelper p_SearchResultsHelper,
            ILicenseManager p_LicenseManager,
            IUiPropertiesHelper p_UiPropertiesHelper,
            IUrlUtilities p_UrlUtilities,
            IAldevelIndexConfigurationFactory p_ConfigurationFactory,
            IAldevelIndexFetcher p_AldevelIndexFetcher,
            IFieldsHandlerUtilityFactory p_FieldsHandlerUtilityFactory)
                : this(
                    p_UrlUtilities,
                    new SearchModelConfiguration(
                        new SearchBaseModelConfiguration(
                            p_SearchResultsHelper,
                            p_Tracker,
                            p_UiPropertiesHelper,
                            p_InitializationOptionsWriter as IJavaScriptWriter<ISearchBaseModel>,
                            p_ExpressionBuilderFactory,
                            p_SitecoreHelper,
                            new BaseModelConfiguration(
                                p_Rendering,
                                p_FieldHelper,
                                p_ParametersHelper,
                                p_LocalizedStringFetcher,
                                p_LicenseManager,
                                p_AnalyticsModel,
                                p_SitecoreContext,
                                p_RulesHelper,
                                p_ConfigurationFactory,
                                p_AldevelIndexFetcher,
                                p_FieldsHandlerUtilityFactory))))
        {
            
        }

        /// <summary>
        /// The chained constructor runs first, so its checks and assignment happen before the check
        /// and assignment in this body, which repeat them with the same value.
        /// </summary>
        [Obsolete("Use the \"SearchboxModelConfiguration(IUrlUtilities, ISecurityDisablerFactory, SearchModelConfiguration)\" constructor instead.")]
        public SearchboxModelConfiguration(IUrlUtilities p_UrlUtilities, SearchModelConfiguration p_SearchModelConfiguration) : this(p_UrlUtilities, new SecurityDisablerFactory(), p_SearchModelConfiguration)
        {
            Precondition.NotNull(p_UrlUtilities, () => p_UrlUtilities);

            UrlUtilities = p_UrlUtilities;
        }

        /// <summary>
        /// p_SearchModelConfiguration is read in the base call before the checks below. A null
        /// value therefore raises NullReferenceException there, not a precondition failure. Only
        /// its SearchBaseModelConfiguration is passed on.
        /// </summary>
        public SearchboxModelConfiguration(IUrlUtilities p_UrlUtilities, ISecurityDisablerFactory p_SecurityDisablerFactory, SearchModelConfiguration p_SearchModelConfiguration) : base(p_SearchModelConfiguration.SearchBaseModelConfiguration)
        {
            Precondition.NotNull(p_UrlUtilities, () => p_UrlUtilities);
            Precondition.NotNull(p_SecurityDisablerFactory, () => p_SecurityDisablerFactory);

            UrlUtilities = p_UrlUtilities;
            SecurityDisablerFactory = p_SecurityDisablerFactory;
        }
    }
}
