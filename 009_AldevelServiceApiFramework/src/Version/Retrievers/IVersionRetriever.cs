/*
 * Contract for an assembly's API versions: all of them in descending order, or only the latest
 * one.
 */
using System.Collections.Generic;
using Aldevel.Framework.Utils;

namespace Aldevel.Service.Api.Framework.Version.Retrievers
{
  public interface IVersionRetriever
  {
    IEnumerable<ApiVersion> RetrieveAllVersionsInDescendingOrder(IAssembly p_Assembly);

    ApiVersion RetrieveLatestVersion(IAssembly p_Assembly);
  }
}
