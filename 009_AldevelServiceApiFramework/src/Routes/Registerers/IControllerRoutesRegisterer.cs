/*
 * Contract for registering an assembly's controller routes under a base path into an HTTP
 * configuration.
 */
using Aldevel.Framework.Utils;
using Aldevel.Service.Api.Framework.Wrappers;

namespace Aldevel.Service.Api.Framework.Routes.Registerers
{
  public interface IControllerRoutesRegisterer
  {
    void Register(string p_BasePath, IAssembly p_Assembly, IHttpConfiguration p_Configuration);
  }
}
