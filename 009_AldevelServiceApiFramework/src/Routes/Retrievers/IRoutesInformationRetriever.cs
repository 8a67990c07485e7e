/*
 * Contract that yields route information for an assembly's routes under a given base path.
 */
using System.Collections.Generic;
using Aldevel.Framework.Utils;
using Aldevel.Service.Api.Framework.Routes.Builders;

namespace Aldevel.Service.Api.Framework.Routes.Retrievers
{
  public interface IRoutesInformationRetriever
  {
    IEnumerable<RouteInformation> Retrieve(string p_BasePath, IAssembly p_Assembly);
  }
}
