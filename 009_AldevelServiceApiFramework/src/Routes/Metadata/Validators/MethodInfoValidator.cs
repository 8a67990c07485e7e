/*
 * Accepts a method only when it is public and IsDeclaringTypeOf holds for the given type. Both
 * arguments must be non-null.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Reflection;

namespace Aldevel.Service.Api.Framework.Routes.Metadata.Validators
{
  public class MethodInfoValidator : IMethodInfoValidator
  {
    public bool IsValidApiMethod(IMethodInfo p_Method, IType p_Type)
    {
      p_Method.NotNull(() => p_Method);
      p_Type.NotNull(() => p_Type);

      return p_Method.IsPublic && p_Method.IsDeclaringTypeOf(p_Type);
    }
  }
}
