/*
 * Creates the fields resources model for the obsolete Web Forms control during page load. After
 * the base load, OnLoad builds a FieldsResourcesModelConfiguration from the rendering, field and
 * parameter helpers, the control's Labels fetcher, the license manager, and new analytics, rules,
 * index, JSON serializer and field-handler instances. It stores the FieldsResourcesModel in Model,
 * whose type argument is the concrete class rather than an interface.
 */
using System;
using System.Reflection;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Licensing;
using Aldevel.UI.Mvc.Models;

namespace Aldevel.UI
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class AldevelFieldsResources : AldevelComponent<FieldsResourcesModel>
    {
        /// <summary>
        /// One logger per class, named after this class.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        protected override void OnLoad(EventArgs p_Args)
        {
            s_Logger.TraceEntering("OnLoad");
            base.OnLoad(p_Args);
            // Passes the Labels instance created in the base constructor instead of asking the
            // factory again. A JsonSerializer is the extra dependency this configuration takes.
            Model = new FieldsResourcesModel(new FieldsResourcesModelConfiguration(Rendering, FieldHelper,
                                                                                   ParametersHelper,
                                                                                   this.Labels,
                                                                                   LicenseManagerSingleton.LicenseManager,
                                                                                   new AnalyticsModel(),
                                                                                   SitecoreContext,
                                                                                   new Helpers.RulesHelper(),
                                                                                   new AldevelIndexConfigurationFactory(new SitecoreFactoryWrapper()),
                                                                                   new AldevelIndexFetcher(),
                                                                                   new JsonSerializer(),
                                                                                   new FieldsHandlerUtilityFactory()));
            s_Logger.TraceExiting("OnLoad");
        }
    }
}
