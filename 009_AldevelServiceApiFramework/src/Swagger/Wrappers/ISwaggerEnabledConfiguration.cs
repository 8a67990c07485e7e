/*
 * Mirrors the Swashbuckle call that turns on the Swagger UI, with or without a custom template
 * path; the configure callback defaults to null, so callers may omit it.
 */
using System.Diagnostics.CodeAnalysis;
using Swashbuckle.Application;

namespace Aldevel.Service.Api.Framework.Swagger.Wrappers
{
  public interface ISwaggerEnabledConfiguration
  {
    void EnableSwaggerUi([SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")] System.Action<SwaggerUiConfig> p_Configure = null);

    void EnableSwaggerUi([SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")] string p_TemplatePath, [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")] System.Action<SwaggerUiConfig> p_Configure = null);
  }
}
