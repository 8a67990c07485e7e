/*
 * Builds the omnibox result list model for the obsolete Web Forms control when the page loads.
 * After the base load, OnLoad places the rendering, helpers, the control's Labels fetcher, the
 * license manager and SitecoreHelper into an OmniboxResultListModelConfiguration. It adds new
 * analytics, rules, index, expression-builder and field-handler instances. The result is stored in
 * Model and read through the base class's model hook.
 */
using System;
using System.Reflection;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Licensing;
using Aldevel.UI.Expressions;
using Aldevel.UI.Helpers;
using Aldevel.UI.Mvc.Models;

namespace Aldevel.UI
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class AldevelOmniboxResultList : AldevelComponent<IOmniboxResultListModel>
    {
        /// <summary>
        /// Logger shared by all instances and named after this class.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        protected override void OnLoad(EventArgs p_Args)
        {
            s_Logger.TraceEntering("OnLoad");
            base.OnLoad(p_Args);
            // Uses the inherited Labels and SitecoreHelper properties rather than new instances.
            // The ExpressionBuilderFactory is passed alongside the usual index and field-handler
            // services.
            Model = new OmniboxResultListModel(new OmniboxResultListModelConfiguration(Rendering, FieldHelper,
                                                                                       ParametersHelper,
                                                                                       this.Labels,
                                                                                       LicenseManagerSingleton.LicenseManager,
                                                                                       new AnalyticsModel(),
                                                                                       SitecoreContext,
                                                                                       new RulesHelper(),
                                                                                       SitecoreHelper,
                                                                                       new AldevelIndexConfigurationFactory(new SitecoreFactoryWrapper()),
                                                                                       new AldevelIndexFetcher(),
                                                                                       new ExpressionBuilderFactory(),
                                                                                       new FieldsHandlerUtilityFactory()));
            s_Logger.TraceExiting("OnLoad");
        }
    }
}
