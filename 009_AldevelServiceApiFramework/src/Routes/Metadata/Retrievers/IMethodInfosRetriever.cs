/*
 * Contract that lists the methods of a reflected type.
 */
using System.Collections.Generic;
using Aldevel.Framework.Reflection;

namespace Aldevel.Service.Api.Framework.Routes.Metadata.Retrievers
{
  public interface IMethodInfosRetriever
  {
    IEnumerable<IMethodInfo> Retrieve(IType p_Type);
  }
}
