/*
 * Serves a GET on the version route prefix, marked NotSecured, that reports the latest API version
 * found on this service's assembly. The public constructor supplies default assembly and
 * version-retrieval helpers. The internal constructor accepts substitutes and rejects null ones
 * through preconditions. Each request wraps the executing assembly, asks the retriever for its
 * latest version descriptor, and returns only its number.
 */
using System.Reflection;
using System.Web.Http;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Reflection;
using Aldevel.Framework.Utils;
using Aldevel.Service.Api.Framework.Controllers;
using Aldevel.Service.Api.Framework.Routes.Attributes;
using Aldevel.Service.Api.Framework.Version.Retrievers;
using Aldevel.Service.Api.IndexService.Api.Common.Models;

namespace Aldevel.Service.Api.IndexService.Api.Common.Controllers
{
    [AldevelRoutePrefix("version")]
    public class IndexServiceVersionController : AldevelController
    {
        private readonly IVersionRetriever m_VersionRetriever;
        private readonly IAssemblyFactory m_AssemblyFactory;

        public IndexServiceVersionController() 
            : this(new AssemblyFactory(), new VersionRetriever())
        {
        }

        internal IndexServiceVersionController(IAssemblyFactory p_AssemblyFactory, IVersionRetriever p_VersionRetriever)
        {
            Precondition.NotNull(p_AssemblyFactory, () => p_AssemblyFactory);
            Precondition.NotNull(p_VersionRetriever, () => p_VersionRetriever);

            m_AssemblyFactory = p_AssemblyFactory;
            m_VersionRetriever = p_VersionRetriever;
        }

        [HttpGet]
        [NotSecured]
        [AldevelRoute("")]
        public Version GetLatestVersion()
        {
            // GetExecutingAssembly yields the assembly holding this controller, so the version
            // reflects the index service's own build.
            IAssembly indexServiceAssembly = m_AssemblyFactory.CreateAssemblyWrapper(Assembly.GetExecutingAssembly());
            Framework.Version.ApiVersion updateVersionDescriptor = m_VersionRetriever.RetrieveLatestVersion(indexServiceAssembly);
            return new Version(updateVersionDescriptor.Version);
        }
    }
}
