/*
 * Full resource name of the HidePasswords script, in the form InjectJavaScript takes for its
 * resource name.
 */
namespace Aldevel.Service.Api.Framework.Swagger
{
  public static class SwaggerConstants
  {
    public const string ALDEVEL_SWAGGER_HIDE_PASSWORD_JS_FULL_PATH = "Aldevel.Service.Api.Framework.Swagger.UI.HidePasswords.js";
  }
}
