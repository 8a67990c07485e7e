/*
 * Registers Swagger documentation for the ConfigService API as a Sitecore pipeline processor.
 * Process wraps the assembly this code runs from and the global HTTP configuration through the
 * injected factories. It then pairs them with a SwaggerBaseInfo holding the route prefix and
 * title, and hands all three to the Swagger registerer. The public constructor wires default
 * factory and registerer instances, while the internal one accepts substitutes for each.
 */
using System.Linq.Expressions;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Reflection;
using Aldevel.Framework.Utils;
using Aldevel.Service.Api.Framework.Swagger.Models;
using Aldevel.Service.Api.Framework.Swagger.Registerers;
using Aldevel.Service.Api.Framework.Wrappers;
using Sitecore.Pipelines;

namespace Aldevel.Service.Api.ConfigService.Processors
{
  /// <summary>
  /// Aldevel ConfigService Api specific.
  /// Processor to set up Swagger for ConfigService Api.
  /// </summary>
  public class InitializeConfigServiceSwagger
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    
    /// <summary>
    /// Title that SwaggerBaseInfo carries alongside the route prefix.
    /// </summary>
    private const string ALDEVEL_CONFIG_SERVICE_BASE_TITLE = "Aldevel Configuration Service API";

    private readonly IAssemblyFactory m_AssemblyFactory;
    private readonly IHttpConfigurationFactory m_HttpConfigurationFactory;
    private readonly ISwaggerRegisterer m_SwaggerRegisterer;

    public InitializeConfigServiceSwagger() : this(
      new AssemblyFactory(),
      new HttpConfigurationFactory(),
      new SwaggerRegisterer())
    {
    }

    internal InitializeConfigServiceSwagger(
      IAssemblyFactory p_AssemblyFactory,
      IHttpConfigurationFactory p_HttpConfigurationFactory,
      ISwaggerRegisterer p_SwaggerRegisterer)
    {
      // Each dependency goes through Precondition.NotNull before any field is assigned.
      Precondition.NotNull(p_AssemblyFactory, () => p_AssemblyFactory);
      Precondition.NotNull(p_HttpConfigurationFactory, () => p_HttpConfigurationFactory);
      Precondition.NotNull(p_SwaggerRegisterer, () => p_SwaggerRegisterer);

      m_AssemblyFactory = p_AssemblyFactory;
      m_HttpConfigurationFactory = p_HttpConfigurationFactory;
      m_SwaggerRegisterer = p_SwaggerRegisterer;
    }

    /// <summary>
    /// Entry point to register all the routes of the controllers of this assembly in the Aldevel ConfigService API
    /// to the Swagger singleton.
    /// </summary>
    /// <param name="p_Args"></param>
    public void Process(PipelineArgs p_Args)
    {
      s_Logger.TraceEntering("Process");

      // Assembly.GetExecutingAssembly returns the assembly that holds this processor, so that is
      // the assembly handed to the registerer, not a caller's.
      IAssembly thisAssembly = m_AssemblyFactory.CreateAssemblyWrapper(Assembly.GetExecutingAssembly());
      IHttpConfiguration httpConfig = m_HttpConfigurationFactory.CreateGlobalHttpConfigurationWrapper();

      // The prefix "aldevel/api/config" is the same one InitializeConfigServiceApiRoutes passes to
      // its route registerer; keep the two in step, or the documented base path and the registered
      // one will differ.
      SwaggerBaseInfo apiInfo = new SwaggerBaseInfo("aldevel/api/config", ALDEVEL_CONFIG_SERVICE_BASE_TITLE);
      m_SwaggerRegisterer.Register(apiInfo, thisAssembly, httpConfig);

      s_Logger.TraceExiting("Process");
    }
  }
}
