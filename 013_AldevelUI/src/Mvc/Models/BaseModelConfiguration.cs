/*
 * Bundles the services a rendering model needs and rejects any null dependency at construction.
 * One derived value is built eagerly: the fields handler utility, which the given factory creates
 * for the search index the fetcher resolves for the rendering's item. GetIndexConfiguration
 * resolves that index again on each call and falls back to the factory's default configuration.
 * The properties have private setters, so the bundle is fixed once it is constructed.
 */
#region

using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Items;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Licensing;
using Aldevel.UI.Helpers;
using System;
using Aldevel.Framework.Renderings;
using Aldevel.Framework.Utils;

#endregion

namespace Aldevel.UI.Mvc.Models
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class BaseModelConfiguration
    {
        #region Properties

        public IRendering Rendering { get; private set; }
        public IFieldHelper FieldHelper { get; private set; }
        public IParametersHelper ParametersHelper { get; private set; }
        public ILocalizedStringFetcher LocalizedStringFetcher { get; private set; }
        /// <summary>
        /// Internal, so the license manager can be reached only from code in this assembly.
        /// </summary>
        internal ILicenseManager LicenseManager { get; private set; }
        public IAnalyticsModel AnalyticsModel { get; private set; }
        public ISitecoreContext SitecoreContext { get; private set; }
        public IRulesHelper RulesHelper { get; private set; }
        public IAldevelIndexConfigurationFactory ConfigurationFactory { get; private set; }
        public IAldevelIndexFetcher AldevelIndexFetcher { get; private set; }
        public IFieldsHandlerUtility FieldsHandlerUtility { get; private set; } 

        #endregion

        #region Constructors

        /// <summary>
        /// Internal, so only code in this assembly can construct the bundle. The fields handler
        /// factory is used once here and not stored; only the utility it creates is kept.
        /// </summary>
        internal BaseModelConfiguration(IRendering p_Rendering,
            IFieldHelper p_FieldHelper,
            IParametersHelper p_ParametersHelper,
            ILocalizedStringFetcher p_LocalizedStringFetcher,
            ILicenseManager p_LicenseManager,
            IAnalyticsModel p_AnalyticsModel,
            ISitecoreContext p_SitecoreContext,
            IRulesHelper p_RulesHelper,
            IAldevelIndexConfigurationFactory p_ConfigurationFactory,
            IAldevelIndexFetcher p_AldevelIndexFetcher,
            IFieldsHandlerUtilityFactory p_FieldsHandlerUtilityFactory)
        {
            Precondition.NotNull(p_Rendering, () => p_Rendering);
            Precondition.NotNull(p_FieldHelper, () => p_FieldHelper);
            Precondition.NotNull(p_ParametersHelper, () => p_ParametersHelper);
            Precondition.NotNull(p_LocalizedStringFetcher, () => p_LocalizedStringFetcher);
            Precondition.NotNull(p_LicenseManager, () => p_LicenseManager);
            Precondition.NotNull(p_AnalyticsModel, () => p_AnalyticsModel);
            Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
            Precondition.NotNull(p_RulesHelper, () => p_RulesHelper);
            Precondition.NotNull(p_ConfigurationFactory, () => p_ConfigurationFactory);
            Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);
            Precondition.NotNull(p_FieldsHandlerUtilityFactory, () => p_FieldsHandlerUtilityFactory);

            // Properties are assigned only after all eleven checks have passed.
            Rendering = p_Rendering;
            FieldHelper = p_FieldHelper;
            ParametersHelper = p_ParametersHelper;
            LocalizedStringFetcher = p_LocalizedStringFetcher;
            LicenseManager = p_LicenseManager;
            AnalyticsModel = p_AnalyticsModel;
            SitecoreContext = p_SitecoreContext;
            RulesHelper = p_RulesHelper;
            ConfigurationFactory = p_ConfigurationFactory;
            AldevelIndexFetcher = p_AldevelIndexFetcher;
            // Must follow the Rendering assignment because it reads Rendering.Item. The index is
            // looked up with the item as it is, whereas GetIndexConfiguration first converts it
            // with ToIndexable.
            FieldsHandlerUtility = p_FieldsHandlerUtilityFactory.CreateFieldsHandlerUtility(p_AldevelIndexFetcher.GetAldevelSearchIndex(Rendering.Item));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the Aldevel configuration of the index serving the rendering's item. It falls
        /// back to the default when there is no item, no index, or the index holds another
        /// configuration type.
        /// </summary>
        public AldevelIndexConfiguration GetIndexConfiguration()
        {
            var retVal = default(AldevelIndexConfiguration);
            // The item is read on each call, so without an item no index lookup happens and the
            // default applies straight away.
            IItem item = Rendering.Item;
            if (item != null)
            {
                var index = AldevelIndexFetcher.GetAldevelSearchIndex(item.ToIndexable());

                // The "as" cast turns a non-Aldevel configuration into null, which then takes the
                // fallback.
                retVal = index?.Configuration as AldevelIndexConfiguration;
            }

            // The factory default is requested only when no Aldevel configuration was found, and
            // it is requested again on every such call.
            return retVal ?? ConfigurationFactory.GetDefaultConfiguration();
        }

        #endregion
    }
}
