/*
 * Builds the facet slider model for the obsolete Web Forms control when it loads. OnLoad runs the
 * base load, then assembles a FacetSliderModelConfiguration. That configuration holds the
 * rendering, field and parameter helpers, the default label fetcher and the license manager,
 * together with new analytics, rules, URL, options-writer, index and field-handler instances. It
 * stores the resulting FacetSliderModel in Model. Entry and exit are traced so a load that fails
 * can be spotted in the log.
 */
using System;
using System.Reflection;
using Aldevel.UI.Mvc.Models;
using Aldevel.Framework.Configuration;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Licensing;
using Aldevel.Framework.Log;
using Aldevel.Analytics;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Utils;
using Aldevel.AbstractLayer.FieldManagement;

namespace Aldevel.UI
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class AldevelFacetSlider : AldevelComponent<IFacetSliderModel>
    {
        /// <summary>
        /// Created once for the class and shared by every instance.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        protected override void OnLoad(EventArgs p_Args)
        {
            s_Logger.TraceEntering("OnLoad");
            // Must come before the model is assigned; until then GetModel returns the unset Model.
            base.OnLoad(p_Args);
            // The slider options writer is created without arguments, the same as for the distance
            // slider.
            Model = new FacetSliderModel(new FacetSliderModelConfiguration(Rendering, FieldHelper, 
                                                                           ParametersHelper, 
                                                                           LocalizedStringFetcherFactory.GetDefault(),
                                                                           LicenseManagerSingleton.LicenseManager,
                                                                           new AnalyticsModel(),
                                                                           SitecoreContext,
                                                                           new Helpers.RulesHelper(),
                                                                           UrlUtilitiesProvider.GetInstance(),
                                                                           new FacetSliderModelOptionsWriter(),
                                                                           new AldevelIndexConfigurationFactory(new SitecoreFactoryWrapper()),
                                                                           new AldevelIndexFetcher(),
                                                                           new FieldsHandlerUtilityFactory()));
            s_Logger.TraceExiting("OnLoad");
        }
    }
}
