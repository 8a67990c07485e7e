/*
 * Contract that lists the namespaces found in an assembly.
 */
using System.Collections.Generic;
using Aldevel.Framework.Utils;

namespace Aldevel.Service.Api.Framework.Version.Metadata
{
  public interface INamespaceRetriever
  {
    IEnumerable<string> Retrieve(IAssembly p_Assembly);
  }
}
