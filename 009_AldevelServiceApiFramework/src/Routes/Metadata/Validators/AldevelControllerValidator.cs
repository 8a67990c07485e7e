/*
 * Filter that ControllersRetriever can apply to an assembly's types. It accepts a type when its
 * IsSubclassOf check against AldevelController holds, and a null type causes an exception.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Reflection;
using Aldevel.Framework.Utils;
using Aldevel.Service.Api.Framework.Controllers;

#pragma warning disable 1591

namespace Aldevel.Service.Api.Framework.Routes.Metadata.Validators
{
  /// <summary>
  /// Picks controllers that derive from AldevelController.
  /// </summary>
  public class AldevelControllerValidator : IControllerValidator
  {
    public bool IsFromApi(IType p_Type)
    {
      p_Type.NotNull(() => p_Type);
      return p_Type.IsSubclassOf(typeof(AldevelController));
    }
  }
}
