using System.Linq.Expressions;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Reflection;
using Aldevel.Framework.Utils;
using Aldevel.Service.Api.ConfigServiceBase.Routes;
using Aldevel.Service.Api.Framework.Routes.Registerers;
using Aldevel.Service.Api.Framework.Wrappers;
using Sitecore.Pipelines;

namespace Aldevel.Service.Api.ConfigService.Processors
{
  /// <summary>
  /// Aldevel ConfigService Api specific.
  /// Processor used to register all the routes of the controllers of this assembly in the Aldevel ConfigService API.
  /// </summary>
  public class InitializeConfigServiceApiRoutes
  {
    /// <summary>
    /// Logger keyed on the declaring type, so trace output is attributed to this processor.
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly IAssemblyFactory m_AssemblyFactory;
    private readonly IHttpConfigurationFactory m_HttpConfigurationFactory;
    private readonly IControllerRoutesRegisterer m_ControllerRoutesRegisterer;

    /// <summary>
    /// Parameterless constructor for the pipeline, which creates the processor; it supplies the
    /// default factories and registerer.
    /// </summary>
    public InitializeConfigServiceApiRoutes() : this(
      new AssemblyFactory(),
      new HttpConfigurationFactory(),
      new ConfigServiceRoutesRegisterer())
    {
    }

    /// <summary>
    /// Internal so tests can inject dependencies; each one is checked for null before being stored.
    /// </summary>
    internal InitializeConfigServiceApiRoutes(
      IAssemblyFactory p_AssemblyFactory,
      IHttpConfigurationFactory p_HttpConfigurationFactory,
      IControllerRoutesRegisterer p_ControllerRoutesRegisterer)
    {
      Precondition.NotNull(p_AssemblyFactory, () => p_AssemblyFactory);
      Precondition.NotNull(p_HttpConfigurationFactory, () => p_HttpConfigurationFactory);
      Precondition.NotNull(p_ControllerRoutesRegisterer, () => p_ControllerRoutesRegisterer);

      m_AssemblyFactory = p_AssemblyFactory;
      m_HttpConfigurationFactory = p_HttpConfigurationFactory;
      m_ControllerRoutesRegisterer = p_ControllerRoutesRegisterer;
    }

    /// <summary>
    /// Entry point to register all the routes of the controllers of this assembly in the Aldevel API.
    /// </summary>
    /// <param name="p_Args"></param>
    public void Process(PipelineArgs p_Args)
    {
      s_Logger.TraceEntering("Process");

      // Wraps the executing assembly, so only controllers defined in this assembly are scanned for
      // routes.
      IAssembly thisAssembly = m_AssemblyFactory.CreateAssemblyWrapper(Assembly.GetExecutingAssembly());
      // Routes go on the global HTTP configuration shared with other registered APIs.
      IHttpConfiguration httpConfig = m_HttpConfigurationFactory.CreateGlobalHttpConfigurationWrapper();

      // Every route is placed under this base path; it must match the path given to Swagger so the
      // documentation describes the same routes.
      m_ControllerRoutesRegisterer.Register("aldevel/api/config", thisAssembly, httpConfig);

      s_Logger.TraceExiting("Process");
    }
  }
}
