/*
 * Mirrors the Swashbuckle UI settings used here, including injecting a script embedded in an
 * assembly.
 */
using System.Reflection;
using Swashbuckle.Application;

namespace Aldevel.Service.Api.Framework.Swagger.Wrappers
{
  public interface ISwaggerUiConfig
  {
    void DocExpansion(DocExpansion p_DocExpansion);

    void EnableDiscoveryUrlSelector();

    void DisableValidator();

    void InjectJavaScript(Assembly p_Assembly, string p_ResourceName, bool p_IsTemplate = false);
  }
}
