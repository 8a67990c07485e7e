/*
 * Contract for turning one reflected method into a MethodMetadata model.
 */
using Aldevel.Framework.Reflection;
using Aldevel.Service.Api.Framework.Routes.Metadata.Models;

namespace Aldevel.Service.Api.Framework.Routes.Metadata.Retrievers
{
  public interface IMethodMetadataRetriever
  {
    MethodMetadata Retrieve(IMethodInfo p_Method);
  }
}
