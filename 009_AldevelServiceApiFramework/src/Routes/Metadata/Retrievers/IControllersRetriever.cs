/*
 * Contract that lists the controller types found in an assembly.
 */
using System.Collections.Generic;
using Aldevel.Framework.Reflection;
using Aldevel.Framework.Utils;

namespace Aldevel.Service.Api.Framework.Routes.Metadata.Retrievers
{
  public interface IControllersRetriever
  {
    IEnumerable<IType> Retrieve(IAssembly p_Assembly);
  }
}
