/*
 * Lists the distinct namespaces of the controller types in an assembly. Which types count as
 * controllers is decided by the controllers retriever it was given. The default constructor builds
 * that retriever with AldevelVersionedControllerValidator.
 */
using System.Collections.Generic;
using System.Linq;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.Service.Api.Framework.Routes.Metadata.Retrievers;
using Aldevel.Service.Api.Framework.Routes.Metadata.Validators;

namespace Aldevel.Service.Api.Framework.Version.Metadata
{
    public class NamespaceWithVersionRetriever : INamespaceRetriever
    {
        private readonly IControllersRetriever m_ControllersRetriever;
        /// <summary>
        /// By default, controllers are selected by AldevelVersionedControllerValidator.
        /// </summary>
        public NamespaceWithVersionRetriever()
            :this(new ControllersRetriever( new AldevelVersionedControllerValidator()))
        {
            
        }

        internal NamespaceWithVersionRetriever(IControllersRetriever p_ControllersRetriever)
        {
            Precondition.NotNull(p_ControllersRetriever, () => p_ControllersRetriever);

            m_ControllersRetriever = p_ControllersRetriever;
        }

        public IEnumerable<string> Retrieve(IAssembly p_Assembly)
        {
            Precondition.NotNull(p_Assembly, () => p_Assembly);

            // Distinct collapses controllers that share a namespace into one entry. Each namespace
            // is later passed to NamespaceVersionExtractor.
            return m_ControllersRetriever.Retrieve(p_Assembly).Select(p_Type => p_Type.Namespace).Distinct();
        }
    }
}
