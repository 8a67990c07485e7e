using Aldevel.Framework.Log;
using Aldevel.Framework.Reflection;
using Aldevel.Framework.Utils;
using Aldevel.Service.Api.Framework.Routes.Registerers;
using Aldevel.Service.Api.Framework.Wrappers;
using Aldevel.Service.Api.IndexServiceBase.Routes;
using Sitecore.Pipelines;
using System;
using System.Reflection;
using System.Web.Http;
using AssemblyFactory = Aldevel.Framework.Reflection.AssemblyFactory;

namespace Aldevel.Service.Api.IndexService.Processors
{
    /// <summary>
    ///   Initializes the Index Service API controllers routes.
    /// </summary>
    public class InitializeIndexServiceApiRoutes
    {
        /// <summary>
        /// Logger keyed on the declaring type so trace entries for this processor can be filtered
        /// by class name.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IAssemblyFactory m_AssemblyFactory;

        private readonly IHttpConfigurationFactory m_HttpConfigurationFactory;

        private readonly IControllerRoutesRegisterer m_ControllerRoutesRegisterer;

        #region public constructors

        /// <summary>
        ///   Instantiate an InitializeIndexServiceApiRoutes.
        /// </summary>
        public InitializeIndexServiceApiRoutes()
          : this(new AssemblyFactory(), new HttpConfigurationFactory(), new IndexServiceRoutesRegisterer())
        {

        }

        #endregion

        #region internal constructors
        
        /// <summary>
        ///   Used for unit testing.
        /// </summary>
        internal InitializeIndexServiceApiRoutes(IAssemblyFactory p_AssemblyFactory, IHttpConfigurationFactory p_HttpConfigurationFactory, IControllerRoutesRegisterer p_ControllerRoutesRegisterer)
        {
            // Each dependency is checked up front so a missing collaborator fails at construction
            // instead of later inside Process.
            Aldevel.Framework.CNL.Precondition.NotNull(p_AssemblyFactory, () => () => p_AssemblyFactory);
            Aldevel.Framework.CNL.Precondition.NotNull(p_HttpConfigurationFactory, () => () => p_HttpConfigurationFactory);
            Aldevel.Framework.CNL.Precondition.NotNull(p_ControllerRoutesRegisterer, () => () => p_ControllerRoutesRegisterer);

            m_AssemblyFactory = p_AssemblyFactory;   
            m_HttpConfigurationFactory = p_HttpConfigurationFactory;
            m_ControllerRoutesRegisterer = p_ControllerRoutesRegisterer;
        }

        #endregion

        #region public methods

        /// <summary>
        ///   Scans the assembly containing the controllers and apply routes registered using attributed routing.
        /// </summary>
        /// <param name="p_Args">The Sitecore pipeline's arguments</param>
        public void Process(PipelineArgs p_Args)
        {
            s_Logger.TraceEntering("Process");

            // Wraps the executing assembly, so only controllers compiled into this assembly are
            // scanned for attribute routes.
            IAssembly currentAssembly = m_AssemblyFactory.CreateAssemblyWrapper(Assembly.GetExecutingAssembly());
            // The global HTTP configuration is used so the routes join the site-wide Web API setup
            // rather than a private one.
            IHttpConfiguration httpConfiguration = m_HttpConfigurationFactory.CreateGlobalHttpConfigurationWrapper();

            // The "aldevel/api/index" prefix must match the one given to Swagger in
            // InitializeIndexServiceSwagger, or the documented paths will not match the live
            // routes.
            m_ControllerRoutesRegisterer.Register("aldevel/api/index", 
                                                  currentAssembly, httpConfiguration);

            s_Logger.TraceExiting("Process");
        }

        #endregion
    }
}
