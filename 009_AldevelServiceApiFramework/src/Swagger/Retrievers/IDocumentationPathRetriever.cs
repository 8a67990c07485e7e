/*
 * Contract that gives the documentation file path for an assembly.
 */
using Aldevel.Framework.Utils;

namespace Aldevel.Service.Api.Framework.Swagger.Retrievers
{
  public interface IDocumentationPathRetriever
  {
    string Retrieve(IAssembly p_Assembly);
  }
}
