/*
 * Builds the distance resources model for the obsolete Web Forms control during page load. After
 * the base load, OnLoad combines the rendering, field and parameter helpers, the default label
 * fetcher, the license manager and new analytics, rules, index, tracker and field-handler services
 * into a DistanceRessourceModelConfiguration. It then stores a DistanceResourcesModel in Model.
 * Here the type argument is the concrete model class rather than an interface, so Model exposes
 * that class's full surface.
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
using Aldevel.AbstractLayer.FieldManagement;

namespace Aldevel.UI
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class AldevelDistanceResources : AldevelComponent<DistanceResourcesModel>
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        protected override void OnLoad(EventArgs p_Args)
        {
            // The entry and exit traces wrap the whole load, including the base load.
            s_Logger.TraceEntering("OnLoad");
            base.OnLoad(p_Args);
            // This configuration also receives a TrackerProviderWrapper. It takes no URL utilities
            // and no options writer, unlike the facet controls.
            Model = new DistanceResourcesModel(new DistanceRessourceModelConfiguration(Rendering, FieldHelper, 
                                                                                       ParametersHelper, 
                                                                                       LocalizedStringFetcherFactory.GetDefault(),
                                                                                       LicenseManagerSingleton.LicenseManager,
                                                                                       new AnalyticsModel(),
                                                                                       SitecoreContext,
                                                                                       new Helpers.RulesHelper(),
                                                                                       new AldevelIndexConfigurationFactory(new SitecoreFactoryWrapper()),
                                                                                       new AldevelIndexFetcher(),
                                                                                       new TrackerProviderWrapper(),
                                                                                       new FieldsHandlerUtilityFactory()));
            s_Logger.TraceExiting("OnLoad");
        }
    }
}
