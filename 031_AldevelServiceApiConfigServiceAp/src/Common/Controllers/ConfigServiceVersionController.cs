/*
 * Serves one unsecured GET endpoint under the "version" prefix that reports the latest version as
 * an integer. The executing assembly is wrapped by the injected assembly factory and handed to the
 * version retriever, whose result's Version value becomes the returned Version model. The public
 * constructor supplies default implementations, and the internal one accepts substitutes.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Reflection;
using Aldevel.Service.Api.ConfigService.Api.Common.Models;
using Aldevel.Service.Api.Framework.Controllers;
using Aldevel.Service.Api.Framework.Routes.Attributes;
using Aldevel.Service.Api.Framework.Version.Retrievers;
using System.Reflection;
using System.Web.Http;

namespace Aldevel.Service.Api.ConfigService.Api.Common.Controllers
{
  [AldevelRoutePrefix("version")]
  public class ConfigServiceVersionController : AldevelController
  {
    private readonly IVersionRetriever m_VersionRetriever;

    private readonly IAssemblyFactory m_AssemblyFactory;

    public ConfigServiceVersionController()
      : this(new AssemblyFactory(), new VersionRetriever())
    {
    }

    internal ConfigServiceVersionController(IAssemblyFactory p_AssemblyFactory, IVersionRetriever p_VersionRetriever)
    {
      // Both dependencies go through Precondition.NotNull before either field is assigned.
      Precondition.NotNull(() => p_AssemblyFactory);
      Precondition.NotNull(() => p_VersionRetriever);

      m_AssemblyFactory = p_AssemblyFactory;
      m_VersionRetriever = p_VersionRetriever;
    }

    [HttpGet]
    [NotSecured]
    [AldevelRoute("")]
    public Version GetLatestVersion()
    {
      // GetExecutingAssembly returns the assembly holding this controller's code, so the version
      // reported belongs to that assembly.
      var assembly = m_AssemblyFactory.CreateAssemblyWrapper(Assembly.GetExecutingAssembly());
      return new Version(m_VersionRetriever.RetrieveLatestVersion(assembly).Version);
    }
  }
}
