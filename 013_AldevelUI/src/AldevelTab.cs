/*
 * Builds the tab model for the obsolete Web Forms control during page load. After the base load,
 * OnLoad creates a BaseModelConfiguration inline from the rendering, field and parameter helpers,
 * the default label fetcher, the license manager singleton, and new analytics, rules, index and
 * field-handler services. It passes that configuration to TabModel together with a new
 * SitecoreHelper, a tab options writer, an image properties factory built on UrlUtilities, and an
 * expression builder factory. No logging is done here, unlike most sibling controls.
 */
using System;
using Aldevel.UI.Expressions;
using Aldevel.UI.Helpers;
using Aldevel.UI.Mvc.Models;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.Framework.Utils;
using Aldevel.AbstractLayer.FieldManagement;

namespace Aldevel.UI
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class AldevelTab : AldevelComponent<ITabModel>
    {
        protected override void OnLoad(EventArgs p_Args)
        {
            base.OnLoad(p_Args);
            // A new SitecoreHelper is created instead of using the inherited SitecoreHelper
            // property that the other controls pass.
            Model = new TabModel(new BaseModelConfiguration(Rendering, FieldHelper,
                                                            ParametersHelper,
                                                            LocalizedStringFetcherFactory.GetDefault(),
                                                            Aldevel.SearchProvider.Licensing.LicenseManagerSingleton.LicenseManager,
                                                            new AnalyticsModel(),
                                                            SitecoreContext,
                                                            new RulesHelper(),
                                                            new AldevelIndexConfigurationFactory(new SitecoreFactoryWrapper()),
                                                            new AldevelIndexFetcher(),
                                                            new FieldsHandlerUtilityFactory()),
                                 new SitecoreHelper(),
                                 new TabModelOptionsWriter(),
                                 new ImagePropertiesFactory(new UrlUtilities()),
                                 new ExpressionBuilderFactory());
        }
    }
}
