/*
 * Sitecore pipeline processor that registers Swagger documentation for the executing assembly. The
 * parameterless constructor wires in concrete factories and a registerer, while the internal one
 * accepts substitutes and rejects nulls. Process wraps the executing assembly and the global HTTP
 * configuration, and builds base info from the "aldevel/api/index" prefix and the service title.
 * It then passes all three to the Swagger registerer. The pipeline arguments are never read.
 */
using Aldevel.Framework.Log;
using Aldevel.Framework.Reflection;
using Aldevel.Framework.Utils;
using Aldevel.Service.Api.Framework.Routes.Registerers;
using Aldevel.Service.Api.Framework.Swagger.Registerers;
using Aldevel.Service.Api.Framework.Wrappers;
using Aldevel.Service.Api.IndexServiceBase.Routes;
using Sitecore.Pipelines;
using System.Reflection;
using System.Web.Http;
using AssemblyFactory = Aldevel.Framework.Reflection.AssemblyFactory;

namespace Aldevel.Service.Api.IndexService.Processors
{
    /// <summary>
    ///   Initializes the Swagger.
    /// </summary>
    public class InitializeIndexServiceSwagger
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Title that goes into the Swagger base info together with the route prefix.
        /// </summary>
        private const string ALDEVEL_INDEX_SERVICE_BASE_TITLE = "Aldevel Indexes Service API";

        private readonly IAssemblyFactory m_AssemblyFactory;

        private readonly IHttpConfigurationFactory m_HttpConfigurationFactory;

        private readonly ISwaggerRegisterer m_SwaggerRegisterer;

        #region public constructors

        /// <summary>
        ///   Instantiate an InitializeIndexServiceSwagger.
        /// </summary>
        public InitializeIndexServiceSwagger()
          : this(new AssemblyFactory(), new HttpConfigurationFactory(), new SwaggerRegisterer())
        {

        }

        #endregion

        #region internal constructors
        
        /// <summary>
        ///   Used for unit testing.
        /// </summary>
        internal InitializeIndexServiceSwagger(IAssemblyFactory p_AssemblyFactory, IHttpConfigurationFactory p_HttpConfigurationFactory, ISwaggerRegisterer p_SwaggerRegisterer)
        {
            // Each dependency is checked before it is assigned, so Process never works with a null
            // collaborator.
            Aldevel.Framework.CNL.Precondition.NotNull(p_AssemblyFactory, () => () => p_AssemblyFactory);
            Aldevel.Framework.CNL.Precondition.NotNull(p_HttpConfigurationFactory, () => () => p_HttpConfigurationFactory);
            Aldevel.Framework.CNL.Precondition.NotNull(p_SwaggerRegisterer, () => () => p_SwaggerRegisterer);

            m_AssemblyFactory = p_AssemblyFactory;   
            m_HttpConfigurationFactory = p_HttpConfigurationFactory;
            m_SwaggerRegisterer = p_SwaggerRegisterer;
        }

        #endregion

        #region public methods

        /// <summary>
        ///   Initializes the Swagger.
        /// </summary>
        /// <param name="p_Args">The Sitecore pipeline's arguments</param>
        public void Process(PipelineArgs p_Args)
        {
            // The registration sits between entry and exit traces, and an exception thrown by the
            // registerer skips the exit trace.
            s_Logger.TraceEntering("Process");

            // GetExecutingAssembly returns the assembly that contains this class, so Swagger is
            // registered for the types shipped in it.
            IAssembly currentAssembly = m_AssemblyFactory.CreateAssemblyWrapper(Assembly.GetExecutingAssembly());
            IHttpConfiguration httpConfiguration = m_HttpConfigurationFactory.CreateGlobalHttpConfigurationWrapper();
            // This prefix must stay identical to the one InitializeIndexServiceApiRoutes passes to
            // its route registerer, or the documented paths will not match the live routes.
            var swaggerBaseInfo = new Framework.Swagger.Models.SwaggerBaseInfo("aldevel/api/index", ALDEVEL_INDEX_SERVICE_BASE_TITLE);

            m_SwaggerRegisterer.Register(swaggerBaseInfo, currentAssembly, httpConfiguration);

            s_Logger.TraceExiting("Process");
        }

        #endregion
    }
}
