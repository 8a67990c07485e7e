using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Web.Mvc;
using System.Web.Routing;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Sitecore.Pipelines;

namespace Aldevel.UI.PipelineProcessors.Initialize
{
    /// <summary>
    /// Register routes in the ASP.NET framework.
    /// </summary>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class InitializeAldevelRoutes
    {
        #region Fields

        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const string DEFAULT_CONTROLLERS_ASSEMBLY = "Aldevel.UI";
        private const string DEFAULT_CONTROLLERS_NAMESPACE = "Aldevel.UI.Controllers";
        private const string DEFAULT_ENDPOINT_URL = "aldevel/rest";

        #endregion

        #region Properties

        /// <summary>
        /// Gets or Sets the assembly where the controller resides.
        /// </summary>
        /// <value>
        /// The name of the controllers assembly.
        /// </value>
        public string ControllersAssembly { get; set; }

        /// <summary>
        /// Gets or sets a namespace in which controllers will be searched for.
        /// </summary>
        /// <value>
        /// The controllers namespace.
        /// </value>
        public string ControllersNamespace { get; set; }

        /// <summary>
        /// Gets or Sets the Base of the endpoint URLs.
        /// </summary>
        /// <value>
        /// The base URL.
        /// </value>
        public string BaseEndpointUrl { get; set; }

        /// <summary>
        /// Gets the endpoint URL which is equal to <see cref="BaseEndpointUrl"/>.
        /// This property is use to add an optional segment to the URLs default value.
        /// </summary>
        /// <value>
        /// The URL.
        /// </value>
        private string EndpointUrl
        {
            get
            {
                // A trailing slash is trimmed so route templates never contain a double slash,
                // e.g. "aldevel/rest/" becomes "aldevel/rest" and the fields route
                // "aldevel/rest/fields".
                return (BaseEndpointUrl ?? DEFAULT_ENDPOINT_URL).TrimEnd('/');
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Processes the specified arguments.
        /// </summary>
        /// <param name="p_Args">The arguments.</param>
        public void Process(PipelineArgs p_Args)
        {
            s_Logger.TraceEntering("Process");
            
            Precondition.NotNull(p_Args, () => p_Args);
            // Adds the namespace to the default namespaces searched for controllers; an unset
            // property falls back to the built-in namespace.
            ControllerBuilder.Current.DefaultNamespaces.Add(ControllersNamespace ?? DEFAULT_CONTROLLERS_NAMESPACE);
            RegisterRoutes(RouteTable.Routes);

            s_Logger.TraceExiting("Process");
        }

        /// <summary>
        /// Registers the routes.
        /// </summary>
        /// <param name="p_Routes">The routes.</param>
        protected virtual void RegisterRoutes(RouteCollection p_Routes)
        {
            s_Logger.TraceEntering("RegisterRoutes");

            Precondition.NotNull(p_Routes, () => p_Routes);

            // The fields URL has no version segment; it always maps to the "default" action of the
            // fields controller.
            p_Routes.MapRoute(
                "AldevelFieldsWebService",
                EndpointUrl + "/fields",
                new { controller = "fields", action = "default" },
                new[] { ControllersAssembly ?? DEFAULT_CONTROLLERS_ASSEMBLY }
            );
            // Requests for the bare version segment, such as "aldevel/rest/v1", are ignored by
            // routing, so they are never matched by the analytics route.
            p_Routes.Ignore(EndpointUrl + "/{apiVersion}");
            // Order matters: the fields route is added first so "aldevel/rest/fields" is matched
            // before this more general pattern. The constraints limit this route to the analytics
            // controller and to versions of the form "v" followed by digits, such as "v1" or
            // "v12".
            p_Routes.MapRoute(
                "AnalyticsRestService",
                EndpointUrl + "/{apiVersion}/{controller}/{action}",
                new { controller = "analytics" },
                new { apiVersion = @"v\d+", controller = "analytics" },
                new[] { ControllersAssembly ?? DEFAULT_CONTROLLERS_ASSEMBLY }
            );

            s_Logger.TraceExiting("RegisterRoutes");
        }

        #endregion
    }
}
