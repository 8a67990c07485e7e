#region Imports

using System;
using System.Web.Mvc;
using System.Web.Routing;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.UI.Rest.Controllers;

using Sitecore.Pipelines;

#endregion

namespace Aldevel.UI.Rest
{
    /// <summary>
    /// Initializes the routes used by the Aldevel API.
    /// </summary>
    public class InitializeAldevelRoutes
    {
        private const string DEFAULT_CONTROLLERS_ASSEMBLY = "Aldevel.UI.Rest";
        private const string DEFAULT_CONTROLLERS_NAMESPACE = "Aldevel.UI.Rest.Controllers";
        private const string DEFAULT_ENDPOINT_URL = "aldevel/rest";

        #region static fields

        /// <summary>
        /// The logger is keyed on the declaring type, found by reflection, so the name need not be
        /// repeated here.
        /// </summary>
        private static readonly ILogger s_Logger =
            AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the controllers assembly for the Aldevel UI MVC API.
        /// By default it's Aldevel.UI.Rest.
        /// </summary>
        public string ControllersAssembly { get; set; }

        /// <summary>
        /// Gets or sets the controllers namespace for the Aldevel UI MVC API.
        /// By default it's Aldevel.UI.Rest.Controllers.
        /// </summary>
        public string ControllersNamespace { get; set; }

        /// <summary>
        /// Gets or sets the base endpoint URL for the API.
        /// This MUST START WITH smallcaps 'aldevel' for the Sitecore MVC router
        /// to release the request for the other features of the Aldevel REST API.
        /// By default it's aldevel/rest.
        /// </summary>
        public string BaseEndpointUrl { get; set; }

        /// <summary>
        /// Null BaseEndpointUrl falls back to the default; trailing slashes are trimmed so that
        /// "aldevel/rest/" and "aldevel/rest" both give "aldevel/rest/fields" rather than a double
        /// slash.
        /// </summary>
        private string EndpointUrl
        {
            // An empty BaseEndpointUrl is not replaced by the default; it yields routes starting
            // with "/".
            get { return (BaseEndpointUrl ?? DEFAULT_ENDPOINT_URL).TrimEnd('/'); }
        }

        #endregion

        #region Publics methods

        /// <summary>
        /// Processes the initialization arguments: initializes the routes.
        /// </summary>
        /// <param name="p_Args">The init arguments.</param>
        public void Process(PipelineArgs p_Args)
        {
        	s_Logger.TraceEntering("Process");

			Precondition.NotNull(p_Args, () => p_Args);

            // Adds the controllers namespace to the MVC defaults, so controller lookup prefers it
            // when another loaded assembly has a controller of the same name.
            ControllerBuilder.Current.DefaultNamespaces.Add(ControllersNamespace ?? DEFAULT_CONTROLLERS_NAMESPACE);

			//// Register all API Routes.
            RegisterRoutes(RouteTable.Routes);

            s_Logger.TraceExiting("Process");
        }

    	#endregion

        #region Protected methods

        /// <summary>
        /// Register all API Routes.
        /// </summary>
        /// <param name="p_Routes">The route collection</param>
        protected virtual void RegisterRoutes(RouteCollection p_Routes)
        {
            s_Logger.TraceEntering("RegisterRoutes");

            Precondition.NotNull(p_Routes, () => p_Routes);

            // URL: aldevel/rest/fields
            p_Routes.MapRoute(
                name: "AldevelFieldsWebService",
                url: EndpointUrl + "/fields",
                defaults: new { controller = "fields", action = "default" },
                namespaces: new[] { ControllersAssembly ?? DEFAULT_CONTROLLERS_ASSEMBLY }
            );

            // Ignore requests that only give the API version.
            p_Routes.Ignore(EndpointUrl + "/{apiVersion}");

            // URL: aldevel/rest/{apiVersion}/analytics/searches
            p_Routes.MapRoute(
                name: "AnalyticsRestService",
                url: EndpointUrl + "/{apiVersion}/{controller}/{action}",
                defaults: new { controller = "analytics" },
                constraints: new { apiVersion = @"v\d+", controller = "analytics" },
                namespaces: new[] { ControllersAssembly ?? DEFAULT_CONTROLLERS_ASSEMBLY }
            );

            s_Logger.TraceExiting("RegisterRoutes");
        }

        #endregion
    }
}
